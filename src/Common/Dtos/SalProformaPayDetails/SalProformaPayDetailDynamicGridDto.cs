/*
 * Row shape for a grid of proforma payment details: SpName tags the class with a procedure name,
 * each Display attribute gives a property its Persian column caption, and Visible marks whether
 * that column is shown. The record key, pay-type key, proforma key and Gregorian due date are
 * marked false; the text values, Persian due date, percentage, amount and description are marked
 * true.
 */
using System.ComponentModel.DataAnnotations;
using CrmWebApi.Domain.Attributes;

namespace CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;

[SpName("SalProformaPayDetailDynamicGridDtoSP")]
public class SalProformaPayDetailDynamicGridDto
{
    [Display(Name = "شناسه")]
    [Visible(false)]
    public int PkfSalProformaPayDetail { get; set; }

    [Display(Name = "شناسه نوع پرداخت")]
    [Visible(false)]
    public int? FkfPayType { get; set; }

    [Display(Name = "نوع پرداخت")]
    [Visible(true)]
    public string? PayTypeValue { get; set; }

    /// <summary>
    /// PayFor is the one code column marked visible, so its raw value appears next to PayForValue.
    /// </summary>
    [Display(Name = "شناسه بابت پرداخت")]
    [Visible(true)]
    public int? PayFor { get; set; }

    [Display(Name = "بابت پرداخت")]
    [Visible(true)]
    public string? PayForValue { get; set; }

    [Display(Name = "شناسه پیش فاکتور")]
    [Visible(false)]
    public int? FkfSalProforma { get; set; }

    /// <summary>
    /// The DateTime due date is hidden, and the grid shows the string PayDueDateFa in its place.
    /// </summary>
    [Display(Name = "تاریخ سررسید میلادی")]
    [Visible(false)]
    public DateTime? PayDueDate { get; set; }

    [Display(Name = "تاریخ سررسید")]
    [Visible(true)]
    public string? PayDueDateFa { get; set; }

    [Display(Name = "درصد")]
    [Visible(true)]
    public int? Percentage { get; set; }

    [Display(Name = "مبلغ")]
    [Visible(true)]
    public decimal Amount { get; set; }

    [Display(Name = "توضیحات")]
    [Visible(true)]
    public string? Description { get; set; }
}
