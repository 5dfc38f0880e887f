/*
 * Builds the executor kartable navigation tree from flat rows returned by the repository.
 * HandleRequestAsync loads the rows, and CreateTree shapes them into top-level nodes, handing each
 * root chart to CreateTreeRecursive. Rows link to their parent through FkfParent matching a
 * parent's Pkf. Most titles end with a workflow instance count in parentheses, and a chart's count
 * includes all its descendants, with zero-count branches left out. A synthetic ALL node always
 * heads the returned list.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using MediatR;

namespace CrmWebApi.Application.Features.RvnKartable.Queries
{
    public class GetKartableTreeByExecutorQueryHandler : BaseRequestHandler<GetKartableTreeByExecutorQuery, Response<List<RvnGetKartableTreeNodeDto>>>
    {
        private readonly IRVNKartableTreeListByExecutorDapperRepository _repository;


        public GetKartableTreeByExecutorQueryHandler(IMapper mapper, IRVNKartableTreeListByExecutorDapperRepository repository) : base(mapper)
        {
            _repository = repository;
        }

        protected override async Task<Response<List<RvnGetKartableTreeNodeDto>>> HandleRequestAsync(GetKartableTreeByExecutorQuery input, CancellationToken cancellationToken)
        {
            var result = await _repository.GetRVNKartableTreeListByExecutorDapperRepository();
            return new Response<List<RvnGetKartableTreeNodeDto>>(CreateTree(result));
        }

        private List<RvnGetKartableTreeNodeDto> CreateTree(List<RVNGetKartableTreeListByExecutorDto> activities)
        {

            var result = new List<RvnGetKartableTreeNodeDto>();

            // A row with Pkf 0 is turned into a no-executor node. Only the first such row's count
            // is used, and the ForEach below rewrites this node's key to Contact-0.
            if (activities.Any(x => x.Pkf == 0))
                result.Add(new RvnGetKartableTreeNodeDto()
                {
                    key = "0",
                    title = "بدون مجری",
                    id = "0",
                    type = "Contact",
                    CountWorkflowInstances = activities.Where(x => x.Pkf == 0).FirstOrDefault().CountWorkflowInstances
                });

            // Contacts with no parent become flat top-level nodes; contacts that have a parent can
            // appear only through the chart recursion below.
            foreach (var child in activities.Where(x => x.Type.Equals("Contact") && x.Pkf > 0 && !x.FkfParent.HasValue))
            {
                result.Add(new RvnGetKartableTreeNodeDto()
                {
                    key = child.Pkf.ToString(),
                    title = child.Title,
                    id = child.Pkf.ToString(),
                    type = child.Type,
                    CountWorkflowInstances = child.CountWorkflowInstances
                });
            }

            // Only charts whose FkfParent is exactly 0 start a subtree, and a chart whose total,
            // descendants included, is zero is dropped.
            foreach (var parent in activities.Where(x => x.FkfParent == 0 && x.Type.Equals("Chart")))
            {
                var item = CreateTreeRecursive(activities, parent);
                if (item.CountWorkflowInstances != 0)
                    result.Add(item);
            }

            // Runs only over top-level nodes. Keys become type-id, so Contact 12 gives
            // "Contact-12". Chart nodes got their count and key in CreateTreeRecursive already.
            result.ForEach(x =>
            {
                if (x.type == "Chart")
                    return;
                x.title = $"{x.title}({x.CountWorkflowInstances})";
                x.key = $"{x.type}-{x.id}";
            });

            // Inserted after the ForEach so its key and title keep their plain values. Its count
            // sums every returned row, including rows not placed anywhere in the tree.
            result.Insert(0, new RvnGetKartableTreeNodeDto()
            {
                key = "ALL",
                title = "همه",
                id = "-1",
                type = "ALL",
                CountWorkflowInstances = activities.Sum(x => x.CountWorkflowInstances)
            });

            return result;
        }

        /// <summary>
        /// Builds a node and its whole subtree depth first. Any row whose FkfParent equals this
        /// node's Pkf becomes a child, whatever its type, so the walk relies on parent links
        /// forming no cycle.
        /// </summary>
        private RvnGetKartableTreeNodeDto CreateTreeRecursive(List<RVNGetKartableTreeListByExecutorDto> activities, RVNGetKartableTreeListByExecutorDto activity)
        {
            var result = new RvnGetKartableTreeNodeDto()
            {
                key = activity.Pkf.ToString(),
                title = activity.Title,
                id = activity.Pkf.ToString(),
                type = activity.Type,
                CountWorkflowInstances = activity.CountWorkflowInstances
            };

            foreach (var child in activities.Where(x => x.FkfParent == activity.Pkf))
            {
                var item = CreateTreeRecursive(activities, child);
                if (item.CountWorkflowInstances != 0)
                    result.children.Add(item);
            }

            // Each child has already folded in its own descendants, so this gives the full subtree
            // total. For example, a chart with count 2 and children of 3 and 0 keeps only the
            // 3-child, ends at 5, is titled with (5) and is keyed Chart- plus its id.
            result.CountWorkflowInstances = result.CountWorkflowInstances + result.children.Sum(x => x.CountWorkflowInstances);

            result.title = $"{result.title}({result.CountWorkflowInstances})";
            result.key = $"{result.type}-{result.id}";
            return result;
        }
    }
}
