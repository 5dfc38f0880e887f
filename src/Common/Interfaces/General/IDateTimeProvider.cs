/*
 * Gives the current date and time, converts between Gregorian (Miladi) and Persian (Shamsi) dates,
 * and returns month boundaries and year-month values as strings. Only the three current-moment
 * getters are asynchronous; every conversion is synchronous.
 */
namespace CrmWebApi.Application.Common.Interfaces.General;

public interface IDateTimeProvider
{
    Task<DateTime> GetCurrentDateAsync();
    Task<string> GetCurrentDatePersianAsync();
    Task<string> GetCurrentTimeAsync(string format);
    string ToPersianDate(DateTime dt);
    DateTime ToMiladiDate(string Shamsi);
    string TodayYearMonthShamsi();
    string ThirtyDaysAgoYearMonthShamsi();
    string GetCurrentMonthFirstDayDateMiladi();
    string GetCurrentMonthLastDayDateMiladi();
    string GetOldMonthFirstDayDateMiladi();
    string GetOldMonthLastDayDateMiladi();
    (bool valid, string PersianDate) getCorrectPersianDate(string persianDate);
    string convertDatePersianToLettral(string persionDate);
    string ToEngNumber(string text);
}
