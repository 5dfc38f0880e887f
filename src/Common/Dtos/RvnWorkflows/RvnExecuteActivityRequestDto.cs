/*
 * Execute request: a required activity instance id and an optional action name, comment, and
 * assignee ids held in one string.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnWorkflows;

public class RvnExecuteActivityRequestDto
{
    public int activityInstanceId { get; set; }
    public string? actionName { get; set; }
    public string? userIdsToAssign { get; set; }           
    public string? comment { get; set; }   
}
