/*
 * Holds one payment-request line and, nested in CurrentCrmPayRequest, the request it belongs to.
 * The by-id handler fills every member by hand from a join of the two tables.
 */
using CrmWebApi.Application.Features.CrmPayRequests.Queries;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

/// <summary>
/// One payment-request line as GetCrmPayRequestDetailByIdQuery returns it, with the request it
/// belongs to in CurrentCrmPayRequest.
/// </summary>
public class CrmPayRequestDetailDto
{
    public int PkfCrmPayRequestDetail { get; set; }
    public Guid UID { get; set; }
    public int FkfCrmPayRequest { get; set; }
    public int? FkfCrmPayType { get; set; }
    public int? FkfBankTreater { get; set; }
    public long? Price { get; set; }
    public string? Description { get; set; }
    public string? ReceiverName { get; set; }
    public string? PayDate { get; set; }
    public string? SerialDate { get; set; }
    public string? SerialNo { get; set; }
    public int? FkfGetPay { get; set; }
    public int? FkfGetPayDetail { get; set; }
    /// <summary>
    /// The null! default only covers a new instance; the handler's join sets this member for every
    /// line it returns.
    /// </summary>
    public CrmPayRequestDto CurrentCrmPayRequest { get; set; } = null!;
}
