using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CrmPayRequests.Queries;

/// <summary>
/// A payment request as GetCrmPayRequestByIdQuery returns it.
/// </summary>
public class CrmPayRequestDto : IMapFrom<CrmPayRequest>
{
    public int PkfCrmPayRequest { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    public Guid? UID { get; set; }
}
