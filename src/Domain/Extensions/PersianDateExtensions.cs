using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace CrmWebApi.Domain.Extensions;

/// <summary>
/// Conversions between Gregorian DateTime values and Persian (Shamsi) date strings such as
/// "1403/01/15" or "1403/01/15 14:30".
/// </summary>
public static class PersianDateExtensions
{
    private static readonly PersianCalendar Calendar = new();

    /// <summary>
    /// Reads a Persian date with an optional time ("1403/01/15", "1403/01/15 14:30",
    /// "1403/01/15 14:30:05"; '/' or '-' between the date parts, Persian or Arabic digits allowed)
    /// as a Gregorian DateTime. Null, blank or unreadable text gives null.
    /// </summary>
    public static DateTime? ToMiladiDateFull(this string? persianDateTime)
    {
        if (string.IsNullOrWhiteSpace(persianDateTime))
            return null;

        var parts = NormalizeDigits(persianDateTime).Split(new[] { ' ', 'T' }, 2,
            StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var date = parts[0].Split('/', '-');
        if (date.Length != 3
            || !int.TryParse(date[0], NumberStyles.None, CultureInfo.InvariantCulture, out var year)
            || !int.TryParse(date[1], NumberStyles.None, CultureInfo.InvariantCulture, out var month)
            || !int.TryParse(date[2], NumberStyles.None, CultureInfo.InvariantCulture, out var day))
            return null;

        int hour = 0, minute = 0, second = 0;
        if (parts.Length > 1)
        {
            var time = parts[1].Split(':');
            if (time.Length is < 2 or > 3
                || !int.TryParse(time[0], NumberStyles.None, CultureInfo.InvariantCulture, out hour)
                || !int.TryParse(time[1], NumberStyles.None, CultureInfo.InvariantCulture, out minute)
                || (time.Length == 3 && !int.TryParse(time[2], NumberStyles.None, CultureInfo.InvariantCulture, out second)))
                return null;
        }

        try
        {
            return Calendar.ToDateTime(year, month, day, hour, minute, second, 0);
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }
    }

    /// <summary>
    /// The Persian date of a Gregorian DateTime as "yyyy/MM/dd", e.g. 2024-04-03 gives "1403/01/15".
    /// A date before the Persian calendar's range (such as DateTime.MinValue) gives "".
    /// </summary>
    public static string ToShansiDate(this DateTime value)
    {
        if (value < Calendar.MinSupportedDateTime || value > Calendar.MaxSupportedDateTime)
            return string.Empty;
        return string.Create(CultureInfo.InvariantCulture,
            $"{Calendar.GetYear(value):0000}/{Calendar.GetMonth(value):00}/{Calendar.GetDayOfMonth(value):00}");
    }

    /// <summary>
    /// The Persian date and time of a Gregorian DateTime as "yyyy/MM/dd HH:mm", the form
    /// ToMiladiDateFull reads back.
    /// </summary>
    public static string ToPersianDateTime(this DateTime value)
    {
        var date = value.ToShansiDate();
        if (date.Length == 0)
            return date;
        return string.Create(CultureInfo.InvariantCulture, $"{date} {value.Hour:00}:{value.Minute:00}");
    }

    /// <summary>
    /// Drops a time part from a Persian date string: "1403/01/15 14:30" gives "1403/01/15". Null or
    /// blank text is returned as it is.
    /// </summary>
    [return: NotNullIfNotNull(nameof(persianDate))]
    public static string? RemoveTimeFromPersianDate(this string? persianDate)
    {
        if (string.IsNullOrWhiteSpace(persianDate))
            return persianDate;
        var text = persianDate.Trim();
        var cut = text.IndexOfAny(new[] { ' ', 'T' });
        return cut < 0 ? text : text[..cut];
    }

    /// <summary>
    /// The date part of a DateTime (time set to 00:00:00, Kind kept).
    /// </summary>
    public static DateTime RemoveTimeFromIsoDate(this DateTime value) => value.Date;

    /// <summary>Persian and Arabic digits become ASCII digits; everything else stays.</summary>
    public static string NormalizeDigits(this string text)
        => string.Concat(text.Select(c => c switch
        {
            >= '\u06F0' and <= '\u06F9' => (char)('0' + c - '\u06F0'),
            >= '\u0660' and <= '\u0669' => (char)('0' + c - '\u0660'),
            _ => c
        }));
}
