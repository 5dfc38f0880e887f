/*
 * Holds one row of activity status history as an immutable positional record of level, action,
 * status, report, employee, time-span and attachment-count values, and contains no logic.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

 public record ACTstpReportHistoryOfActivityDto
 (
    int fkfLevel,
    string StatusDate,
    int LevelOrder,
    string LevelTitle,
    int fkfAction,
    string ActionTitle,
    string Excutor,

    int fkfStatus,
    string StatusTitle,
    string StatusMemo,

    string Memo,
    int pkfActReport,
    string Code,
    int fkfEmployee,
    string EmpCode,
    string FullName,

    string Datefrom,
    string DateTo,
    string FromTime,
    string ToTime,
    int Duration,
    string DurationTime,
    int fkfActStatusHistory,
    int CountOfAttachment
 );
