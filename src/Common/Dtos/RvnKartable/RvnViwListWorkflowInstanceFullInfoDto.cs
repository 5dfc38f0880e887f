/*
 * Grid row for the full workflow instance list, with the class tagged by an SpName value. Every
 * property has a Display name and a Visible flag. Ids, status ids and the DateTime columns whose
 * display names mark them as Gregorian are hidden, while names, codes and the Fa date strings are
 * shown. Non-nullable ints default to 0 and DateTimes to DateTime.MinValue until set.
 */
using CrmWebApi.Domain.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

[SpName("rvnstpReportListWorkflowInstanceFullInfo")]
public class RvnViwListWorkflowInstanceFullInfoDto
{
    /// <summary>
    /// Hidden key column, not shown in the grid.
    /// </summary>
    [Display(Name = "شناسه فرایند")]
    [Visible(false)]
    public int WorkflowInstanceId { get; set; }

    [Display(Name = "متقاضی")]
    [Visible(true)]
    public string Owner { get; set; }

    /// <summary>
    /// Hidden Gregorian DateTime, paired with the visible WorkflowInstanceCreatedAtFa string below.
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
    public string  WorkflowInstanceStatus { get; set; }

    /// <summary>
    /// Hidden numeric counterpart of the visible WorkflowInstanceStatus text. It is a non-nullable
    /// int, so it reads 0 until set.
    /// </summary>
    [Display(Name = "شناسه وضعیت فرآیند")]
    [Visible(false)]
    public int WorkflowInstanceStatusId { get; set; }


    [Display(Name = "نام فعالیت جاری")]
    [Visible(true)]
    public string LastActivityName { get; set; }

    [Display(Name = "کد فعالیت جاری")]
    [Visible(true)]
    public string LastActivityCode { get; set; }

    [Display(Name = "وضعیت فعالیت جاری")]
    [Visible(true)]
    public string LastActivityStatus { get; set; }

    [Display(Name = "شناسه وضعیت فعالیت جاری")]
    [Visible(false)]
    public int LastActivityStatusId { get; set; }

    [Display(Name = "مجری")]
    [Visible(true)]
    public string Executor { get; set; }

    [Display(Name = "ثبت کننده")]
    [Visible(true)]
    public string Admin { get; set; }


    /// <summary>
    /// The fkf ids are hidden non-nullable ints that sit beside the visible Owner, Executor and
    /// Admin strings.
    /// </summary>
    [Display(Name = "شناسه متقاضی")]
    [Visible(false)]
    public int fkfOwner { get; set; }
    [Display(Name = "شناسه مجری")]
    [Visible(false)]
    public int fkfExecutor { get; set; }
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
    /// Hidden and non-nullable, so an unset value is DateTime.MinValue rather than null, and this
    /// class has no visible string form of it.
    /// </summary>
    [Display(Name = "تاریخ آخرین اقدام میلادی")]
    [Visible(false)]
    public DateTime LastExecutionLogTimeStamp { get; set; } 
    
    /// <summary>
    /// weightDate and outPutNoDate are nullable shown strings with no DateTime partner, and
    /// RvnViwListWorkflowInstanceFullInfoKartableDto has neither of them.
    /// </summary>
    [Display(Name = "تاریخ وزن")]
    [Visible(true)]
    public string? weightDate { get; set; } 
    [Display(Name = "تاریخ بارنامه")]
    [Visible(true)]
    public string? outPutNoDate { get; set; } 
    
} 
