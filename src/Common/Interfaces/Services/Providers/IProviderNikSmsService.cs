using CrmWebApi.Application.Common.Dtos.Providers;

namespace CrmWebApi.Application.Common.Interfaces.Services.Providers;

/// <summary>
/// Credentials go with every call as plain parameters; the tracking code is numeric and the sender
/// number is text, unlike the other provider's numeric line.
/// </summary>
public interface IProviderNikSmsService
{
    /// <summary>
    /// متد ارسال پیامک
    /// </summary>
    /// <param name="username">نام کاربری</param>
    /// <param name="password">رمز عبور</param>
    /// <param name="senderNumber">شماره فرستنده</param>
    /// <param name="msgBody">متن پیام</param>
    /// <param name="trackingCode">کد رهگیری</param>
    /// <param name="toNumber">شماره گیرنده</param>
    Task<ResultNikSmsDto> Send(string username, string password, string senderNumber, string msgBody, long trackingCode,
        string toNumber);

    /// <summary>
    /// متد دریافت موجودی
    /// </summary>
    Task<ResultSmsServiceCreditDto> GetCredit(string username, string password);
}
