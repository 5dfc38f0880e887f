/*
 * Flat tree row whose nullable FkfParent can refer to another row's Pkf, plus a workflow instance
 * count.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

public class RVNGetKartableTreeListByExecutorDto
{
    public int Pkf { get; set; }
    public int? FkfParent { get; set; }
    public string Title { get; set; }
    public string Type { get; set; }
    public int CountWorkflowInstances { get; set; }
}
