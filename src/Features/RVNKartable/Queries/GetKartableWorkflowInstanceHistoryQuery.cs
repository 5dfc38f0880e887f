/*
 * Requests the activity history of one workflow instance, identified by its integer id.
 */
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using MediatR;

namespace CrmWebApi.Application.Features.RvnKartable.Queries
{
    public record GetKartableWorkflowInstanceHistoryQuery(int workflowInstanceId) : IRequest<RVNGetKartableWorkflowInstanceHistoryDto>
    {
    }
}
