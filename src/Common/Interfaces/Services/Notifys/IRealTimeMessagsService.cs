/*
 * Reads one queued notification for a list of online user ids, and marks a message id as sent.
 */
using RavandEngine.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Services.Notifys;
public interface IRealTimeMessagsService
{
    Task<RealTimeNotificationMessage> GetFirstNotificationMessageFromQueue(List<string> OnlineUserIds);
    Task<bool> SetNotificationMessageStateToSend(int messageId);
}
