/*
 * Kartable grid row under its own SpName value, with the same Display and Visible pattern as
 * RvnViwListWorkflowInstanceFullInfoDto. It adds the current activity instance id and the receiver
 * name, unit and their ids, makes Executor nullable, and leaves out weightDate and outPutNoDate.
 * Hidden ints default to 0 and hidden DateTimes to DateTime.MinValue.
 */
using CrmWebApi.Domain.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

[SpName("rvnstpReportListWorkflowInstanceFullInfoKartable")]
public class RvnViwListWorkflowInstanceFullInfoKartableDto
{
    [Display(Name = "شناسه فرایند")]
    [Visible(false)]
    public int WorkflowInstanceId { get; set; }

    [Display(Name = "متقاضی")]
    [Visible(true)]
    public string Owner { get; set; }

    /// <summary>
    /// Hidden Gregorian DateTime, paired with the visible WorkflowInstanceCreatedAtFa string.
    /// </summary>
    [Display(Name = "تاریخ درخواست میلادی")]
    [Visible(false)]
    public DateTime WorkflowInstanceCreatedAt { get; set; }

    [Display(Name = "تاریخ درخواست")]
    [Visible(true)]
    public string WorkflowInstanceCreatedAtFa { get; set; }

    [Display(Name = "تاریخ دریافت میلادی")]
    [Visible(false)]
    public DateTime LastActivityCreatedAt { get; set; }

    [Display(Name = "تاریخ دریافت")]
    [Visible(true)]
    public string LastActivityCreatedAtFa { get; set; }

    [Display(Name = "نوع فرآیند")]
    [Visible(true)]
    public string WorkflowDefinitionName { get; set; }

    [Display(Name = "کد فرآیند")]
    [Visible(true)]
    public string WorkflowInstanceCode { get; set; }

    [Display(Name = "نام فرآیند")]
    [Visible(true)]
    public string WorkflowInstanceName { get; set; }

    [Display(Name = "وضعیت فرآیند")]
    [Visible(true)]
    public string WorkflowInstanceStatus { get; set; }

    [Display(Name = "شناسه وضعیت فرآیند")]
    [Visible(false)]
    public int WorkflowInstanceStatusId { get; set; }


    [Display(Name = "نام فعالیت جاری")]
    [Visible(true)]
    public string LastActivityName { get; set; }
    /// <summary>
    /// Hidden id of the current activity instance, which the full-info variant lacks. It is
    /// non-nullable, so it is 0 until set.
    /// </summary>
    [Display(Name = "شناسه فعالیت جاری")]
    [Visible(false)]
    public int LastActivityInstanceId { get; set; }
    [Display(Name = "کد فعالیت جاری")]
    [Visible(true)]
    public string LastActivityCode { get; set; }

    [Display(Name = "وضعیت فعالیت جاری")]
    [Visible(true)]
    public string LastActivityStatus { get; set; }

    [Display(Name = "شناسه وضعیت فعالیت جاری")]
    [Visible(false)]
    public int LastActivityStatusId { get; set; }

    /// <summary>
    /// Nullable here, whereas the full-info Executor is a non-nullable string.
    /// </summary>
    [Display(Name = "مجری")]
    [Visible(true)]
    public string? Executor { get; set; }

    /// <summary>
    /// Receiver name and unit are nullable shown strings, while their ids fkfReceiver and
    /// fkfReceiverChart below are hidden non-nullable ints.
    /// </summary>
    [Display(Name = "نام گیرنده")]
    [Visible(true)]
    public string? ReceiverName { get; set; }

    [Display(Name = "واحد گیرنده")]
    [Visible(true)]
    public string? ReceiverChartName { get; set; }

    [Display(Name = "ثبت کننده")]
    [Visible(true)]
    public string Admin { get; set; }


    [Display(Name = "شناسه متقاضی")]
    [Visible(false)]
    public int fkfOwner { get; set; }
    [Display(Name = "شناسه مجری")]
    [Visible(false)]
    public int fkfExecutor { get; set; }
    /// <summary>
    /// Hidden receiver ids, absent from the full-info variant.
    /// </summary>
    [Display(Name = "شناسه گیرنده")]
    [Visible(false)]
    public int fkfReceiver { get; set; }
    [Display(Name = "شناسه واحد گیرنده")]
    [Visible(false)]
    public int fkfReceiverChart { get; set; }
    [Display(Name = "شناسه ثبت کننده")]
    [Visible(false)]
    public int fkfAdmin { get; set; }

    [Display(Name = "شناسه نوع فرآیند")]
    [Visible(false)]
    public int WorkflowDefinitionId { get; set; }

    [Display(Name = "توضیحات فعالیت جاری")]
    [Visible(true)]
    public string? Message { get; set; }
                 
    /// <summary>
    /// Hidden and non-nullable, so an unset value is DateTime.MinValue, and no visible string form
    /// of it exists in this class.
    /// </summary>
    [Display(Name = "تاریخ آخرین اقدام میلادی")]
    [Visible(false)]
    public DateTime LastExecutionLogTimeStamp { get; set; }
}
