using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// An activity going through the levels of a process. FkfProcessLevel and FkfStatus are where it stands now;
/// owner, admin (who entered it) and executor are contacts.
/// </summary>
public class ACTActivity
{
    [Key]
    public int PkfActivity { get; set; }
    public int FkfProcess { get; set; }
    public int FkfProcessLevel { get; set; }
    public int FkfStatus { get; set; }
    public int? FkfOwner { get; set; }
    public int FkfAdmin { get; set; }
    public int? FkfExecutor { get; set; }
    public string? ActivityCode { get; set; }
    public string? ActivityTitle { get; set; }
    public string? ExtraLinkID { get; set; }
    public string? Memo { get; set; }
}
