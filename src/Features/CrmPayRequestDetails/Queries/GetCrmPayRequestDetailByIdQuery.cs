/*
 * Requests one payment-request line, with its parent request, by the line's key.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

public record GetCrmPayRequestDetailByIdQuery(int PkfCrmPayRequestDetail) : IRequest<Response<CrmPayRequestDetailDto>>;
