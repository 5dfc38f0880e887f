/*
 * Holds one row of the same history as a mutable class. The SpName attribute names the
 * ACTstpReportHistoryOfActivity procedure, and each property pairs a Display caption with a
 * Visible flag. The attributes are metadata only.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

[SpName("ACTstpReportHistoryOfActivity")]
public class ACTstpReportHistoryOfActivityV2Dto
{
    [Display(Name = "تاریخ وضعیت")]
    [Visible(true)]
    public string StatusDate { get; set; }

    /// <summary>
    /// LevelOrder and LevelTitle use the same caption, and both are marked not visible.
    /// </summary>
    [Display(Name = "مرحله")]
    [Visible(false)]
    public int LevelOrder { get; set; }

    [Display(Name = "مرحله")]
    [Visible(false)]
    public string LevelTitle { get; set; }

    [Display(Name = "عملیات")]
    [Visible(false)]
    public string ActionTitle { get; set; }


    [Display(Name = "مجری")]
    [Visible(true)]
    public string Excutor { get; set; }

    [Display(Name = "وضعیت")]
    [Visible(true)]
    public string StatusTitle { get; set; }

    [Display(Name = "توضیحات ارجاع")]
    [Visible(true)]
    public string StatusMemo { get; set; }

    [Display(Name = "گزارش کاربر")]
    [Visible(true)]
    public string Memo { get; set; }

    [Display(Name = "کد")]
    [Visible(false)]
    public string Code { get; set; }


    /// <summary>
    /// An empty caption together with Visible(false) marks a value that travels with the row but
    /// has no label.
    /// </summary>
    [Display(Name = "")]
    [Visible(false)]
    public string EmpCode { get; set; }


    [Display(Name = "")]
    [Visible(false)]
    public string FullName { get; set; }


    [Display(Name = "از تاریخ")]
    [Visible(true)]
    public string Datefrom { get; set; }

    [Display(Name = "تا تاریخ")]
    [Visible(false)]
    public string DateTo { get; set; }

    [Display(Name = "از ساعت")]
    [Visible(false)]
    public string FromTime { get; set; }

    [Display(Name = "تا ساعت")]
    [Visible(false)]
    public string ToTime { get; set; }

    [Display(Name = "مدت انجام")]
    [Visible(false)]
    public int Duration { get; set; }

    [Display(Name = "مدت")]
    [Visible(false)]
    public string DurationTime { get; set; }

    /// <summary>
    /// The integer keys from fkfLevel through fkfActStatusHistory all use that same empty-caption,
    /// hidden pairing.
    /// </summary>
    [Display(Name = "")]
    [Visible(false)]
    public int fkfLevel { get; set; }


    [Display(Name = "")]
    [Visible(false)]
    public int fkfAction { get; set; }

    [Display(Name = "")]
    [Visible(false)]
    public int fkfStatus { get; set; }

    [Display(Name = "")]
    [Visible(false)]
    public int pkfActReport { get; set; }

    [Display(Name = "")]
    [Visible(false)]
    public int fkfEmployee { get; set; }

    [Display(Name = "")]
    [Visible(false)]
    public int fkfActStatusHistory { get; set; }

    /// <summary>
    /// DateForm has no counterpart in the positional record, so this class carries one more value
    /// than that record.
    /// </summary>
    [Display(Name = "تاریخ گزارش")]
    [Visible(true)]
    public string DateForm { get; set; }

    /// <summary>
    /// This and StatusDate, Excutor, StatusTitle, StatusMemo, Memo, Datefrom and DateForm are the
    /// only eight properties marked visible.
    /// </summary>
    [Display(Name = "پیوست")]
    [Visible(true)]
    public int CountOfAttachment { get; set; } //تعداد فایل پیوست


}
