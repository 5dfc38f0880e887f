/*
 * Sub-process row with id, name, table name and workflow definition id. IsActive has no setter, so
 * only the two argument-taking constructors set it.
 */
namespace CrmWebApi.Application.Common.Dtos.Temps;

public class SubProcessPropertyDto
{
    public SubProcessPropertyDto()
    {
        
    }

    /// <summary>
    /// Leaves TableName null and WorkflowDefinitionId zero.
    /// </summary>
    public SubProcessPropertyDto(int id, string name , bool isActive)
    {
        Id = id;
        Name = name;
        IsActive = isActive;
    }

    public SubProcessPropertyDto(int id, string name, bool isActive, string tableName, int workflowDefinitionId)
    {
        Id = id;
        Name = name;
        IsActive = isActive;
        TableName = tableName;
        WorkflowDefinitionId = workflowDefinitionId;
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public string TableName { get; set; }
    

    /// <summary>
    /// The parameterless constructor leaves this false, and it cannot be changed after
    /// construction.
    /// </summary>
    public bool IsActive { get; }

    public int WorkflowDefinitionId { get; set; }
    
}
