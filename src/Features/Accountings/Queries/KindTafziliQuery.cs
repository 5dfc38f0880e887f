/*
 * Carries the accounting year id for which GetKindTafziliQueryHandler returns KindTafziliDto
 * items.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Accountings;
using MediatR;

namespace CrmWebApi.Application.Features.Accountings.Queries;

public record KindTafziliQuery : IRequest<Response<List<KindTafziliDto>>>
{
    public int AccYearId { set; get; }
}
