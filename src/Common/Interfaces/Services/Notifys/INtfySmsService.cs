/*
 * Declares one async SMS send that returns a success code and a result message.
 */
namespace CrmWebApi.Application.Common.Interfaces.Services.Notifys;
public interface INtfySmsService
{
    Task<(int success, string messageResult)> SendSms(int selectRow, int maxSendTry);
}
