/*
 * Builds a three-level tree for a kartable view from flat rows fetched through a Dapper
 * repository: owners, then processes under each owner, then levels under each process. Each node
 * carries its summed activity count in its title. HandleRequestAsync fetches the rows and hands
 * them to CreateTree, then wraps the result in a Response. Owner nodes are found through a
 * dictionary, while process and level nodes are found by scanning their parent's children.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using MediatR;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public class GetKartableTreeByOwnerQueryHandler : BaseRequestHandler<GetKartableTreeByOwnerQuery, Response<List<GetKartableTreeNodeDto>>>
{
    private readonly IKartableTreeListByOwnerDapperRepository _repository;

    public GetKartableTreeByOwnerQueryHandler(IMapper mapper, IKartableTreeListByOwnerDapperRepository repository)
        : base(mapper) =>
        _repository = repository;

    protected override async Task<Response<List<GetKartableTreeNodeDto>>> HandleRequestAsync(GetKartableTreeByOwnerQuery input,
        CancellationToken cancellationToken)
    {
        var result = await _repository.GetKartableTreeListByOwnerDapperRepository();

        return new Response<List<GetKartableTreeNodeDto>>(CreateTree(result));
    }

    /// <summary>
    /// Returns a flat list whose first entry is the ALL node and whose other entries are owner
    /// nodes, in the order their owners first appear; processes and levels hang only under
    /// children. Empty input yields just the ALL node with a count of 0. A new node's children list
    /// must already exist, since Add is called on it straight away.
    /// </summary>
    private List<GetKartableTreeNodeDto> CreateTree(List<GetKartableTreeListDto> activities)
    {
        var nodes = new List<GetKartableTreeNodeDto>();
        var ownerMap = new Dictionary<string, GetKartableTreeNodeDto>();

                // The ALL node's title and count both hold the sum over every row, so it is the
                // grand total; it gets pkf -1 and no children.
                var root = new GetKartableTreeNodeDto
        {
            key = "ALL",
            title = $"همه({activities.Sum(x => x.CountAcitvities)})",
            pkf = -1,
            type = "Owner",
            countActivities = activities.Sum(x => x.CountAcitvities)
        };

        nodes.Add(root);
        foreach (var activity in activities)
        {
            // Keys are paths built from ids, with 0 for a missing id: owner 5, process 12, level 3
            // gives keys 5, 5-12 and 5-12-3, so equal process or level ids under different owners
            // stay separate nodes.
            var pathKey = activity.FkfOwner.HasValue
                ? activity.FkfOwner.Value.ToString()
                : "0";

            if (!ownerMap.TryGetValue(pathKey, out GetKartableTreeNodeDto ownerNode))
            {
                ownerNode = new GetKartableTreeNodeDto
                {
                    key = pathKey,
                    title = $"{activity.Owner}({activity.CountAcitvities})",
                    pkf = activity.FkfOwner.GetValueOrDefault(),
                    type = "Owner",
                    countActivities = activity.CountAcitvities
                };
                ownerMap[pathKey] = ownerNode;
                nodes.Add(ownerNode);
            }
            else
            {
                // Repeated rows add to the existing count, and the title is rebuilt from the
                // current row's name. For example, rows for 5-12-3 with 4 and 5-12-7 with 2 give
                // owner 5 and process 5-12 a count of 6, and give level nodes counts of 4 and 2.
                ownerNode.countActivities += activity.CountAcitvities;
                ownerNode.title = $"{activity.Owner}({ownerNode.countActivities})";
            }

            pathKey = pathKey + "-" + (activity.FkfProcess.HasValue ? activity.FkfProcess.Value.ToString() : "0");
            var processNode = ownerNode.children.FirstOrDefault(n => n.key == pathKey);
            if (processNode == null)
            {
                processNode = new GetKartableTreeNodeDto
                {
                    key = pathKey,
                    title = $"{activity.ProcessTitle}({activity.CountAcitvities})",
                    pkf = activity.FkfProcess.GetValueOrDefault(),
                    type = "Process",
                    countActivities = activity.CountAcitvities
                };
                ownerNode.children.Add(processNode);
            }
            else
            {
                processNode.countActivities += activity.CountAcitvities;
                processNode.title = $"{activity.ProcessTitle}({processNode.countActivities})";
            }
            pathKey = pathKey + "-" + (activity.FkfLevel.HasValue ? activity.FkfLevel.Value.ToString() : "0");
            var levelNode = processNode.children.FirstOrDefault(n => n.key == pathKey);
            if (levelNode == null)
            {
                levelNode = new GetKartableTreeNodeDto
                {
                    key = pathKey,
                    title = $"{activity.LevelTitle}({activity.CountAcitvities})",
                    pkf = activity.FkfLevel.GetValueOrDefault(),
                    type = "Status",
                    countActivities = activity.CountAcitvities
                };
                processNode.children.Add(levelNode);
            }
            else
            {
                levelNode.countActivities += activity.CountAcitvities;
                levelNode.title = $"{activity.LevelTitle}({levelNode.countActivities})";
            }
        }

        return nodes;
    }
}
