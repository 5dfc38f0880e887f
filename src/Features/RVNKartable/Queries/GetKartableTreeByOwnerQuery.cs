/*
 * Builds a kartable tree from flat rows that the owner-scoped Dapper repository returns. The
 * handler fetches the rows and passes them to CreateTree. CreateTree groups them into owner, then
 * workflow, then activity nodes, and puts an extra total node first. Counts are summed upward as
 * rows are merged. Each node's title shows its running count in parentheses.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.RVNKartable.Queries
{
    public record GetKartableTreeByOwnerQuery() : IRequest<Response<List<RvnGetKartableTreeNodeDto>>>
    {
    }
    /// <summary>
    /// The mapper goes to the base constructor only. This handler never uses it, because CreateTree
    /// builds every node by hand.
    /// </summary>
    public class GetKartableTreeByOwnerQueryHandler : BaseRequestHandler<GetKartableTreeByOwnerQuery, Response<List<RvnGetKartableTreeNodeDto>>>
    {
        private readonly IRvnKartableTreeListByOwnerDapperRepository _repository;
        public GetKartableTreeByOwnerQueryHandler(IMapper mapper, IRvnKartableTreeListByOwnerDapperRepository repository) : base(mapper)
        {
            _repository = repository;
        }

        protected override async Task<Response<List<RvnGetKartableTreeNodeDto>>> HandleRequestAsync(GetKartableTreeByOwnerQuery input, CancellationToken cancellationToken)
        {
            // The request has no fields, so the repository call gets no arguments. Any scoping of
            // the rows is up to the repository.
            var result = await _repository.GetRvnKartableTreeListByOwnerDapperRepository();
            return new Response<List<RvnGetKartableTreeNodeDto>>(CreateTree(result));
        }
        /// <summary>
        /// Returns a flat list. Element 0 is the total node. It is followed by one node per
        /// distinct owner, in order of first appearance, with workflows and activities nested under
        /// each owner's children. Example: rows (owner 5, workflow 7, code A, 3) and (owner 5,
        /// workflow 7, code B, 2) give a total of 5, owner "5" with count 5, workflow "5_7" with
        /// count 5, and activities "5_7_A" with 3 and "5_7_B" with 2.
        /// </summary>
        private List<RvnGetKartableTreeNodeDto> CreateTree(List<RvnGetKartableTreeListDto> activities)
        {
            var result = new List<RvnGetKartableTreeNodeDto>();
            // Only owner nodes are indexed here. Workflow and activity nodes are found by a linear
            // scan of their parent's children.
            var nodeMap = new Dictionary<string, RvnGetKartableTreeNodeDto>();

            // The total node sits beside the owners, not above them. Its count is the sum over all
            // rows, so it is 0 when there are no rows.
            result.Add(new RvnGetKartableTreeNodeDto
            {
                key = "ALL",
                title = $"همه({activities.Sum(x => x.CountWorkflowInstances)})",
                id = "-1",
                type = "Owner",
                CountWorkflowInstances = activities.Sum(x => x.CountWorkflowInstances)
            });

            foreach (var activity in activities)
            {
                // A null owner is keyed as "0". All rows without an owner therefore merge into one
                // node.
                if (!nodeMap.TryGetValue(activity.FkfOwner.HasValue == false ? "0" : activity.FkfOwner.Value.ToString(), out var ownerNode))
                {

                    ownerNode = new RvnGetKartableTreeNodeDto
                    {
                        key = activity.FkfOwner.HasValue == false ? "0" : activity.FkfOwner.Value.ToString(),
                        title = $"{activity.Owner}({activity.CountWorkflowInstances})",
                        id = activity.FkfOwner.HasValue == false ? "0" : activity.FkfOwner.ToString(),
                        type = "Owner",
                        CountWorkflowInstances = activity.CountWorkflowInstances
                    };

                    nodeMap[activity.FkfOwner.HasValue == false ? "0" : activity.FkfOwner.Value.ToString()] = ownerNode;
                    result.Add(ownerNode);
                }
                else
                {
                    // When rows are merged, the title uses the current row's Owner text. If rows
                    // for one owner carry different names, the last one wins.
                    ownerNode.CountWorkflowInstances += activity.CountWorkflowInstances;
                    ownerNode.title = $"{activity.Owner}({ownerNode.CountWorkflowInstances})";
                }

                // Workflow keys are prefixed with the owner key, e.g. "5_7". This keeps the same
                // workflow under two owners as two separate nodes.
                var pathKey = activity.FkfOwner.HasValue == false ? "0" : activity.FkfOwner.Value.ToString();
                pathKey = $"{pathKey}_{activity.WorkflowDefinitionId}";

                var processNode = ownerNode.children.FirstOrDefault(n => n.key == pathKey);

                if (processNode == null)
                {
                    processNode = new RvnGetKartableTreeNodeDto
                    {
                        key = pathKey,
                        title = $"{activity.WorkflowDefinitionName}({activity.CountWorkflowInstances})",
                        id = activity.WorkflowDefinitionId.ToString(),
                        type = "Workflow",
                        CountWorkflowInstances = activity.CountWorkflowInstances
                    };

                    ownerNode.children.Add(processNode);
                }
                else
                {
                    processNode.CountWorkflowInstances += activity.CountWorkflowInstances;
                    processNode.title = $"{activity.WorkflowDefinitionName}({processNode.CountWorkflowInstances})";
                }

                // A blank or whitespace activity code is keyed as "0", so such rows under one
                // workflow share a single activity node.
                var activityKey = string.IsNullOrWhiteSpace(activity.LastActivityCode) ? "0" : activity.LastActivityCode;
                pathKey = $"{pathKey}_{activityKey}";
                var activityNode = processNode.children.FirstOrDefault(n => n.key == pathKey);

                // Only a new activity node takes its count from the row. A later row that matches
                // an existing activity key adds nothing at this level, though its count was
                // already added to the owner and workflow above.
                if (activityNode == null)
                {
                    activityNode = new RvnGetKartableTreeNodeDto
                    {
                        key = pathKey,
                        title = $"{activity.LastActivityName}({activity.CountWorkflowInstances})",
                        id = string.IsNullOrWhiteSpace(activity.LastActivityCode) ? "0" : activity.LastActivityCode,
                        type = "Activity",
                        CountWorkflowInstances = activity.CountWorkflowInstances
                    };
                    processNode.children.Add(activityNode);
                }
            }

            return result;
        }

    }
}
