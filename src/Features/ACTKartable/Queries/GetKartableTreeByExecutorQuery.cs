/*
 * Query record with no parameters, requesting the kartable tree grouped by executor.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ACTKartable;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public record GetKartableTreeByExecutorQuery : IRequest<Response<List<GetKartableTreeNodeDto>>>;
