/*
 * Positional record for one activity status history entry, joining level, status, contact,
 * executor and web form data.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

/// <summary>
/// Contact and executor keys are nullable.
/// </summary>
public record ActivityStatusDetailDto(
    int PkfActStatusHistory,
    int PkfActivity,
    int PkfProcessLevel,
    int FkfProcess,
    int PkfStatus,
    string StatusTitle,
    string FullTitle,
    string LevelCode,
    string FldDateTime,
    string ContactFullName,
    int? FkfContact,
    int? FkfExecutor,
    string ExecutorName,
    string WebForm,
    bool WebNewPage,
    string Memo);
