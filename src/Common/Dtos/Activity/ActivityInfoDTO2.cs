/*
 * Groups the fields of ActivityInfoDTO into six nested objects: identity, relations, assignment,
 * timing, tracking and audit. Together they hold the same property names and types as the flat
 * class. None of these classes has initializers, so strings start null, numbers start at 0, and
 * the nested objects themselves start null. A caller must create each group before setting its
 * members.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Activity;

/// <summary>
/// Each of these six references is null on a new instance, so code that reads, for example,
/// Timing.StartDate must first check for null or create Timing.
/// </summary>
public class ActivityInfoDTO2
{

    public ActivityIdentityDto Identity { get; set; }
    public ActivityRelationDto Relations { get; set; }
    public ActivityAssignmentDto Assignment { get; set; }
    public ActivityTimeDto Timing { get; set; }
    public ActivityTrackingDto Tracking { get; set; }
    public AuditDto Audit { get; set; }
}
/// <summary>
/// Holds the key, code, title and memo.
/// </summary>
public class ActivityIdentityDto
{
    public long PkfActivity { get; set; }
    public string ActivityCode { get; set; }
    public string ActivityTitle { get; set; }
    public string Memo { get; set; }
}
/// <summary>
/// Holds the parent, process, level, type, reference and action links. Only FkfParentLevel is
/// nullable.
/// </summary>
public class ActivityRelationDto
{
    public long FkfParent { get; set; }
    public int? FkfParentLevel { get; set; }
    public int FkfProcess { get; set; }
    public int FkfProcessLevel { get; set; }
   public int FkfActivityType { get; set; }
    public int FkfReferenceType { get; set; }
    public long FkfReference { get; set; }
    public string ExtraLinkID { get; set; }
    public int FkfAction { get; set; }
}
/// <summary>
/// Holds date and time as paired strings, plus the IsFixTime bool.
/// </summary>
public class ActivityTimeDto
{
    public string DefineDate { get; set; }
    public string DefineTime { get; set; }
    public string PreStartDate { get; set; }
    public string PreStartTime { get; set; }
    public string PreEndDate { get; set; }
    public string PreEndTime { get; set; }
    public string PreFirstEndDate { get; set; }
    public string PreFirstEndTime { get; set; }
    public string ReceiveDate { get; set; }
    public string ReceiveTime { get; set; }
    public string RequiredDate { get; set; }
    public string RequiredTime { get; set; }
    public bool IsFixTime { get; set; }
    public string StartDate { get; set; }
    public string StartTime { get; set; }
    public string EndDate { get; set; }
    public string EndTime { get; set; }
}
public class ActivityAssignmentDto
{
    public int FkfOwner { get; set; }
    public int FkfAdmin { get; set; }
    public int FkfExecutor { get; set; }
    public int FkfSystem { get; set; }
}
/// <summary>
/// Holds the status, priority, quantity, order, time counters and path. QTY starts at 0 here, but
/// at 1 in ActivityInfoDTO.
/// </summary>
public class ActivityTrackingDto
{
    public int FkfStatus { get; set; }
    public int Priority { get; set; }
    public int Period { get; set; }
    public float QTY { get; set; }
    public long PreRunTime { get; set; }
    public long FldOrder { get; set; }
    public int HumTime { get; set; }
    public int PreHumTime { get; set; }
    public string Path { get; set; }
}
/// <summary>
/// Holds the activity and row-status flags as ints, and the adder and editor stamps as strings.
/// </summary>
public class AuditDto
{
    public int IsActive { get; set; }
    public int FkfRowStatus { get; set; }
    public string FldAddDate { get; set; }
    public string FldAdder { get; set; }
    public string FldEditDate { get; set; }
    public string FldEditor { get; set; }
}
