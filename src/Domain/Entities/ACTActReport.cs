using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A work report on an activity, written against one of its statuses (FkfActStatusHistory).
/// </summary>
public class ACTActReport
{
    [Key]
    public int PkfActReport { get; set; }
    public int FkfActivity { get; set; }
    public int FkfActStatusHistory { get; set; }
    public int FkfType { get; set; }
    public int FkfEmployee { get; set; }
    public string? DateFrom { get; set; }
    public string? DateTo { get; set; }
    public string? FromTime { get; set; }
    public string? ToTime { get; set; }
    public string? Memo { get; set; }
    public bool WithCost { get; set; }
    public bool BeAgreed { get; set; }
    public long Cost { get; set; }
    public string? Code { get; set; }
}
