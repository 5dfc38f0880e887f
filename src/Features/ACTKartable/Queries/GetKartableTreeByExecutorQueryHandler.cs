/*
 * Builds the by-executor kartable tree from flat rows read through a Dapper repository. CreateTree
 * assembles the top level from a node for rows with key 0, parentless contacts and root charts.
 * CreateTreeRecursive expands each chart by following parent keys and summing counts upward.
 * Titles get their count appended, keys get a type prefix, and an overall entry is put first.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public class GetKartableTreeByExecutorQueryHandler: BaseRequestHandler<GetKartableTreeByExecutorQuery,Response<List<GetKartableTreeNodeDto>>>
{
    private readonly IKartableTreeListByExecutorDapperRepository _repository;

    public GetKartableTreeByExecutorQueryHandler(IMapper mapper, IKartableTreeListByExecutorDapperRepository repository) : base(mapper)
    {
        _repository = repository;
    }

    protected override async Task<Response<List<GetKartableTreeNodeDto>>> HandleRequestAsync(GetKartableTreeByExecutorQuery input, CancellationToken cancellationToken)

    {
        var result= await _repository.GetKartableTreeListByExecutorDapperRepository();
        
        return new Response<List<GetKartableTreeNodeDto>>(CreateTree(result));


    }
    List<GetKartableTreeNodeDto> CreateTree(List<GetKartableTreeListByExecutorDto> activities)
    {

        var parents=new List<GetKartableTreeNodeDto>();
        // Rows with key 0 get a single node, and its count comes from the first such row only.
        if (activities.Any(x => x.Pkf == 0))
        {
            parents.Add(new GetKartableTreeNodeDto
            {
                key = "0",
                title = "بدون مجری",
                pkf = 0,
                type = "Contact",
                countActivities = activities.Where(x => x.Pkf == 0).FirstOrDefault().CountActivities
            });
        }
        foreach (var activity in activities.Where(x=>x.Type.Equals("Contact") && x.Pkf>0 && !x.FkfParent.HasValue))
        {
            parents.Add(new GetKartableTreeNodeDto
            {
                key = activity.Pkf.ToString(),title=activity.Title,pkf=activity.Pkf,type=activity.Type,
                countActivities = activity.CountActivities
            });
        }

        // Root charts are those whose parent key is 0, not null, and a chart whose total count is
        // zero is left out.
        foreach (var activity in activities.Where(x => x.FkfParent == 0 && x.Type.Equals("Chart")))
        {
            var child = CreateTreeRecursive(activities, activity);
            if (child.countActivities != 0) 
                parents.Add(child);
        }
        
        parents.ForEach(x =>
        {
            // Chart nodes already got their count suffix and prefixed key in CreateTreeRecursive,
            // so skipping them avoids adding them twice.
            if (x.type == "Chart")
                return;
            x.title = $"{x.title}({x.countActivities})";
            x.key = $"{x.type}-{x.pkf}";
        });
        
       // The overall entry sums CountActivities over every row returned, at any depth, and sits
       // first even when the input is empty.
       parents.Insert(0,new GetKartableTreeNodeDto
       {
           key = "ALL",title = "همه",pkf = -1,type = "ALL",countActivities = activities.Sum(x=>x.CountActivities)
       });
        
        return parents;

    }

    /// <summary>
    /// Returns a node whose count is its own plus its kept children's totals, recursing into every
    /// row whose parent key matches, whatever its type.
    /// </summary>
    GetKartableTreeNodeDto CreateTreeRecursive(List<GetKartableTreeListByExecutorDto> activities,GetKartableTreeListByExecutorDto activity)
    {

        var parent= new GetKartableTreeNodeDto
        {
          key = activity.Pkf.ToString(),  title = activity.Title, pkf = activity.Pkf, type = activity.Type,
            countActivities = activity.CountActivities
        };
        foreach (var child in activities.Where(x=>x.FkfParent==activity.Pkf))
        {
            var newChild =CreateTreeRecursive(activities, child);
            
              // Subtrees totalling zero are dropped; for example, own count 2 with children
              // totalling 3 and 0 keeps one child, giving count 5 and title "Title(5)".
              if (newChild.countActivities!=0)
              {     
                    parent.children.Add(newChild);
              }

            
        }
        parent.countActivities+=parent.children.Sum(x=>x.countActivities);
        parent.title = $"{parent.title}({parent.countActivities})";
        parent.key = $"{parent.type}-{parent.pkf}";
        return parent;
    }
    
}
