/*
 * Response fields with nullable numeric members and a nullable Guid PackId. OtherData is typed as
 * object, so it accepts any shape.
 */
using System;

namespace CrmWebApi.Application.Common.Dtos.Providers
{
    public class ResultSmsIrDto
    {
        public int? MsgId { get; set; }
        public string Result { get; set; }
        public string Message { get; set; }
        public int? Retry { get; set; }
        public int? Status { get; set; }
        public int? Cost { get; set; }
        public Guid? PackId { get; set; }
        public object OtherData { get; set; }
    }
}
