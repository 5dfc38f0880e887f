using CrmWebApi.Application.Common.Dtos.Providers;

namespace CrmWebApi.Application.Common.Interfaces.Services.Providers;

/// <summary>
/// Send can target several numbers at once, and passing none gives an empty toNumbers array; the
/// line is a long here.
/// </summary>
public interface IProviderSmsIrService
{
    /// <summary>
    /// متد ارسال پیامک
    /// </summary>
    /// <param name="apiKey">کلید وب سرویس پنل پیامکی</param>
    /// <param name="lineNumber">شماره خط ارسالی</param>
    /// <param name="msgBody">متن پیام</param>
    /// <param name="toNumbers">لیست شماره موبایل</param>
    Task<ResultSmsIrDto> Send(string apiKey, long lineNumber, string msgBody, params string[] toNumbers);

    /// <summary>
    /// متد دریافت موجودی
    /// </summary>
    Task<ResultSmsServiceCreditDto> GetCredit(string apiKey);
}
