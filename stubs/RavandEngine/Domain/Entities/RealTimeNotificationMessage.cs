// Stand-in for the RavandEngine workflow engine's notification type (an outside library that cannot be had here).
namespace RavandEngine.Domain.Entities;

public class RealTimeNotificationMessage
{
}
