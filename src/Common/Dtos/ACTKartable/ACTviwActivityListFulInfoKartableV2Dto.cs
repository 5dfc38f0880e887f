/*
 * Describes one row of the activity list returned by the stored procedure named in
 * SpNameAttribute. Each property carries a Display caption in Persian and a Visible flag, which
 * together describe a column: visible text columns show activity data, and hidden columns with
 * empty captions carry the numeric ids behind the text. The class holds only data, with no logic
 * or defaults.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

/// <summary>
/// Ties the class to the stored procedure name as a string, so renaming the procedure means
/// changing this value.
/// </summary>
[SpNameAttribute("ACTstpReportActivityListFulInfoKartable")]
public class ACTviwActivityListFulInfoKartableV2Dto
{
    /// <summary>
    /// The activity key has an empty caption and is hidden, so it travels with each row without
    /// being shown as a column.
    /// </summary>
    [Display(Name = "")]
    [Visible(false)]
    public int pkfActivity { get; set; }
    [Display(Name = "تاریخ دریافت")]
    [Visible(true)]
    public string  ReciveDateTime { get; set; }
    [Display(Name = "فرآیند")]
    [Visible(true)]
    public string ProcessTitle { get; set; }
    [Display(Name = "کد فعالیت")]
    [Visible(true)]
    public string ActivityCode { get; set; }
    /// <summary>
    /// Owner has a caption but is marked hidden, unlike Executor and Admin, which are visible.
    /// </summary>
    [Display(Name = "متقاضی")]
    [Visible(false)]
    public string Owner { get; set; }
    [Display(Name = "عنوان فعالیت")]
    [Visible(true)]
    public string ActivityTitle { get; set; }
    [Display(Name = "نوع فعالیت")]
    [Visible(false)]
    public string ActivityType { get; set; }
    [Display(Name = "مرحله")]
    [Visible(true)]
    public string LevelTitle { get; set; }
    [Display(Name = "عملیات")]
    [Visible(true)]
    public string ActionTitle { get; set; }
    [Display(Name = "وضعیت")]
    [Visible(true)]
    public string StatusTitle { get; set; }
    [Display(Name = "مجری")]
    [Visible(true)]
    public string Executor { get; set; }
    
    [Display(Name = "ثبت کننده")]
    [Visible(true)]
    public string Admin { get; set; }
    [Display(Name = "توضیحات")]
    [Visible(true)]
    public string StatusMemo { get; set; }

    /// <summary>
    /// From here to fkfAction, the hidden int ids sit beside their text columns, for example
    /// fkfExecutor beside Executor.
    /// </summary>
    [Display(Name = "")]
    [Visible(false)]
    public int fkfExecutor { get; set; }
    [Display(Name = "")]
    [Visible(false)]
    public int fkfStatus { get; set; }
    /// <summary>
    /// ExtraLinkID is the only property declared nullable.
    /// </summary>
    [Display(Name = "")]
    [Visible(false)]
    public String? ExtraLinkID { get; set; }
    [Display(Name = "")]
    [Visible(false)]
    public int fkfAdmin { get; set; }
    [Display(Name = "")]
    [Visible(false)]
    public int fkfOwner { get; set; }
    [Display(Name = "")]
    [Visible(false)]
    public int fkfProcess { get; set; }
    [Display(Name = "")]
    [Visible(false)]
    public int fkfAction { get; set; }
    /// <summary>
    /// The request time is a string, like ReciveDateTime, so its format is whatever the row
    /// supplies.
    /// </summary>
    [Display(Name = "تاریخ درخواست")]
    [Visible(true)]
    public string RequestDateTime { get; set; }
}
