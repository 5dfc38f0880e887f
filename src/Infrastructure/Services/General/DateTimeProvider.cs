using System.Globalization;
using CrmWebApi.Domain.Extensions;

namespace CrmWebApi.Infrastructure.Services.General;

/// <summary>
/// The server's clock and the conversions between Gregorian dates and Persian (Shamsi) date strings.
/// </summary>
public class DateTimeProvider : IDateTimeProvider
{
    public Task<DateTime> GetCurrentDateAsync() => Task.FromResult(DateTime.Now);

    public Task<string> GetCurrentDatePersianAsync() => Task.FromResult(DateTime.Now.ToShansiDate());

    public Task<string> GetCurrentTimeAsync(string format)
        => Task.FromResult(DateTime.Now.ToString(format, CultureInfo.InvariantCulture));

    public string ToPersianDate(DateTime dt) => dt.ToShansiDate();

    public DateTime ToMiladiDate(string Shamsi)
        => Shamsi.ToMiladiDateFull() ?? throw new FormatException(string.Format(Messages.Errors.InvalidValue, Shamsi));

    /// <summary>A valid Persian date comes back written in full, e.g. "1403/1/5" gives "1403/01/05".</summary>
    public (bool valid, string PersianDate) getCorrectPersianDate(string persianDate)
    {
        var date = persianDate.ToMiladiDateFull();
        return date is null ? (false, persianDate) : (true, date.Value.ToShansiDate());
    }

    /// <summary>Persian and Arabic digits become ASCII digits; everything else stays.</summary>
    public string ToEngNumber(string text) => text.NormalizeDigits();

    public string TodayYearMonthShamsi() => throw new NotSupportedException();
    public string ThirtyDaysAgoYearMonthShamsi() => throw new NotSupportedException();
    public string GetCurrentMonthFirstDayDateMiladi() => throw new NotSupportedException();
    public string GetCurrentMonthLastDayDateMiladi() => throw new NotSupportedException();
    public string GetOldMonthFirstDayDateMiladi() => throw new NotSupportedException();
    public string GetOldMonthLastDayDateMiladi() => throw new NotSupportedException();
    public string convertDatePersianToLettral(string persionDate) => throw new NotSupportedException();
}
