using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A kind of detail account (tafzili) of one accounting year.
/// </summary>
public class AccKindTafzili
{
    [Key]
    public int PkfKindTafzili { get; set; }
    public string? KindTafzili { get; set; }
    public string? KindTafziliCode { get; set; }
    public int AccYear { get; set; }
    public int? OldPkf { get; set; }
    public string? KindTafziliEn { get; set; }
}
