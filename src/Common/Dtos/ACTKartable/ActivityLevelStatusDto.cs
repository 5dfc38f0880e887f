/*
 * Positional record for one process level status; isFinished is an int, and the date is text.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public record ActivityLevelStatusDto(
    int pkfProcessLevel,
    int pkfActStatusHistory,
    int fkfStatus,
    int isFinished,
    string FullTitle,
    string LevelCode,
    string FldDateTime,
    string FunCaption);
