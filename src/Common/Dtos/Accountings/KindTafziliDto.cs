/*
 * Carries one KindTafzili record: its key, title, code, English title, accounting year and an
 * optional OldPkf reference, which is null when absent.
 */
namespace CrmWebApi.Application.Common.Dtos.Accountings
{
    public class KindTafziliDto
    {
        public int PkfKindTafzili { get; set; }
        public string KindTafzili { get; set; }
        public string KindTafziliCode { get; set; }
        public int AccYear { get; set; }
        public int? OldPkf { get; set; }
        public string KindTafziliEn { get; set; }
    }
}
