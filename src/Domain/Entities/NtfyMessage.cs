/*
 * One notification message: body, tracking code, group, receive address, send try count, create,
 * send and cancel times, and the provider's response.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class NtfyMessage
{
    [Key]
    public int Id { get; set; }
    public string? Body { get; set; }
    public long? TrackingCode { get; set; }
    public int? GroupId { get; set; }
    public string? ReceiveAddress { get; set; }
    public DateTime? CreateDateTime { get; set; }
    public int? SendTryCount { get; set; }
    public DateTime? SendDateTime { get; set; }
    public DateTime? CancelDateTime { get; set; }
    public string? ProviderResponce { get; set; }
}
