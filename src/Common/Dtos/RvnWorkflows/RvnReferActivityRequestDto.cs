/*
 * Like the execute request without an action name, and with PascalCase property names.
 */
namespace CrmWebApi.Application.Common.Dtos.RvnWorkflows;

public class RvnReferActivityRequestDto
{
    public int ActivityInstanceId { get; set; }           
    public string? UserIdsToAssign { get; set; }           
    public string? Comment { get; set; }      
   
}
