using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A payment term of a proforma. PayDueDate is Gregorian, PayDueDateFa its Persian text.
/// </summary>
public class SalProformaPayDetail
{
    [Key]
    public int PkfSalProformaPayDetail { get; set; }
    public int? FkfPayType { get; set; }
    public string? PayTypeValue { get; set; }
    public int? PayFor { get; set; }
    public string? PayForValue { get; set; }
    public int? FkfSalProforma { get; set; }
    public DateTime? PayDueDate { get; set; }
    public string? PayDueDateFa { get; set; }
    public int? Percentage { get; set; }
    public decimal Amount { get; set; }
    public string? Description { get; set; }
    public Guid? UidGenDocument { get; set; }
}
