/*
 * Recursive tree node. The constructor gives every node an empty children list, so children can be
 * appended without a null check.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnKartable;

using System.Collections.Generic;

public class RvnGetKartableTreeNodeDto
{
    public RvnGetKartableTreeNodeDto()
    {
        children = new List<RvnGetKartableTreeNodeDto>();
    }
    public string key { get; set; }
    public string title { get; set; }
    public string type { get; set; }
    public string id { get; set; }
    public int CountWorkflowInstances { get; set; }
    public List<RvnGetKartableTreeNodeDto> children { get; set; }
}
