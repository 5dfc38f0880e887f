using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// One status an activity took at a level, by which action, assigned to which executor (FkfEmployee), when.
/// </summary>
public class ACTActStatusHistory
{
    [Key]
    public int PkfActStatusHistory { get; set; }
    public int FkfActivity { get; set; }
    public int FkfLevel { get; set; }
    public int FkfAction { get; set; }
    public int FkfStatus { get; set; }
    public int? FkfEmployee { get; set; }
    public int FkfUser { get; set; }
    public string? FldDateTime { get; set; }
    public string? Memo { get; set; }
}
