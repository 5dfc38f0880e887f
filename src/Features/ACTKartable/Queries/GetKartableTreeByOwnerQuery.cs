/*
 * Query record with no parameters, requesting the kartable tree grouped by owner.
 */
using System.ComponentModel.DataAnnotations;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ACTKartable;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public record GetKartableTreeByOwnerQuery( ) : IRequest<Response<List<GetKartableTreeNodeDto>>>;
