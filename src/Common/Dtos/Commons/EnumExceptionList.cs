namespace CrmWebApi.Application.Common.Dtos.Commons;

/// <summary>
/// Keys of the messages that the dashboard reports answer when an input they need is missing.
/// </summary>
public enum EnumExceptionList
{
    MonthIsRequired,
    YearIsRequired
}
