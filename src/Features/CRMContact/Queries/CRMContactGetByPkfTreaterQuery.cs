using CrmWebApi.Application.Common.Dtos.CRMContact;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

/// <summary>
/// The active contact of a treater.
/// </summary>
public record CRMContactGetByPkfTreaterQuery(int pkfTreater) : IRequest<Response<CRMContactGetDto>>;
