/*
 * Asks for one payment request by key, or an error if absent.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CrmPayRequests.Queries;

public record GetCrmPayRequestByIdQuery(int PkfCrmPayRequest) : IRequest<Response<CrmPayRequestDto>>;
