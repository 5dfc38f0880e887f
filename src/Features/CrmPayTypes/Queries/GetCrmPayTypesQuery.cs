using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CrmPayTypes.Queries;

/// <summary>
/// Lists every payment type; it takes no input.
/// </summary>
public record GetCrmPayTypesQuery : IRequest<Response<List<CrmPayTypeListDto>>>;
