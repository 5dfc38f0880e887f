/*
 * Describes one workflow instance with a list of activity entries. Each ActivityHistoryDto holds
 * DateTime and string forms of the start and end times, an optional form link, and the starter's
 * id and name parts, which FullName joins.
 */
using System;
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

public class RVNGetKartableWorkflowInstanceHistoryDto
{
    public int WorkflowInstanceId { get; set; }
    public string WorkflowName { get; set; }

    /// <summary>
    /// Starts as an empty list, so entries can be added without a null check, though the setter can
    /// still replace it with null.
    /// </summary>
    public List<ActivityHistoryDto> ActivityHistories { get; set; } = new();
}


public class ActivityHistoryDto
{
    public string ActivityName { get; set; }             // نام فعالیت
    public DateTime CreatedAt { get; set; }       // تاریخ شروع
    public string CreatedAtFa { get; set; }       // تاریخ شروع
    public DateTime? CompletedAt { get; set; } // تاریخ پایان
    public string CompletedAtFa { get; set; } // تاریخ پایان
    public string? HistoryFormUrl { get; set; } //  آدرس فرم کاربر
    public bool? HistoryFormIsNewPage { get; set; }

    public int? StartedBy { get; set; } // توسط چه کسی شروع شده
    public string? Name { get; set; }
    public string? Family { get; set; }

    /// <summary>
    /// Read-only and computed on each access. It returns null only when both Name and Family are
    /// blank; otherwise it joins them with one space and does no trimming, so Name "X" with a null
    /// Family gives "X ".
    /// </summary>
    public string? FullName
    {
        get
        {
            if (string.IsNullOrWhiteSpace(Name) &&
                string.IsNullOrWhiteSpace(Family))
                return null; // همه خالی

            return $"{Name} {Family}";
        }
    }


}
