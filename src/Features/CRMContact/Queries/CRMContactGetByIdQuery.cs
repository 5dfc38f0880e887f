using CrmWebApi.Application.Common.Dtos.CRMContact;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

/// <summary>
/// One contact by its key (CRMContact.PkfContact).
/// </summary>
public record CRMContactGetByIdQuery(int pkfContact) : IRequest<Response<CRMContactGetDto>>;
