/*
 * Declares two positional records that carry rows of activity data. One is a short form made of
 * text fields. The other is a kartable form that adds status, admin and request time, plus integer
 * foreign-key ids.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable
{
    /// <summary>
    /// Receive date and time come as separate nullable strings, and only pkfActivity is
    /// non-nullable.
    /// </summary>
    public record ACTviwActivityListFulInfoDto(
        int pkfActivity,
        string? ActivityCode,
        string? Owner,
        string? Executor,
        string? ProcessTitle,
        string? ActivityTitle,
        string? LevelTitle,
        string? ActionTitle,
        string? ReciveDate,
        string? ReciveTime
        );

    /// <summary>
    /// Date and time are each joined into a single string here, and fkfOwner is the only id that
    /// may be null.
    /// </summary>
    public record ACTviwActivityListFulInfoKartableDto(
        int pkfActivity,//1
        string? Owner,//2
        string? ReciveDateTime,//3
        string? RequestDateTime,//4
        string? ProcessTitle,//5
        string? ActivityCode,//6
        string? ActivityTitle,//7
        string? LevelTitle,//8
        string? ActionTitle,//9
        string? StatusTitle,//10
        string? Executor,//11
        string? Admin,//12
        string? StatusMemo, //13
        int fkfExecutor,//14
        int fkfStatus,//15
        string? ExtraLinkID,//16
        int fkfAdmin,//17
        int? fkfOwner,//18
        int fkfProcess,//19
        int fkfAction//20
        );
}
