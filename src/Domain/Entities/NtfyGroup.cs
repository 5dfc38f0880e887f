/*
 * A notification group tied to a provider, with a line number, an order, MaxSendTry,
 * DelaySendMinute and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class NtfyGroup
{
    [Key]
    public int Id { get; set; }
    public string? Title { get; set; }
    public int? ProviderId { get; set; }
    public string? LineNumber { get; set; }
    public int? Ordered { get; set; }
    public int? MaxSendTry { get; set; }
    public int? DelaySendMinute { get; set; }
    public string? Description { get; set; }
    public bool? IsActive { get; set; }
}
