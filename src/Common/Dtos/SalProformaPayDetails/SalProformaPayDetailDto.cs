/*
 * Read model for a proforma payment detail, mapped from SalProformaPayDetail, holding pay-type and
 * pay-for codes with their text values, the parent proforma key, due date, percentage, amount and
 * description.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;

public class SalProformaPayDetailDto : IMapFrom<SalProformaPayDetail>
{
    public int PkfSalProformaPayDetail { get; set; }
    public int? FkfPayType { get; set; }
    public string? PayTypeValue { get; set; }
    public int? PayFor { get; set; }
    public string? PayForValue { get; set; }
    public int? FkfSalProforma { get; set; }
    /// <summary>
    /// The due date is kept twice, as a DateTime and as the string PayDueDateFa, and nothing here
    /// keeps the two in step.
    /// </summary>
    public DateTime? PayDueDate { get; set; }
    public string? PayDueDateFa { get; set; }
    public int? Percentage { get; set; }
    public decimal Amount { get; set; }
    public string? Description { get; set; }
}
