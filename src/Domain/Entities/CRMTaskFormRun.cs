using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// One run of a task form; the columns are the stored fields of TaskFormRunDto.
/// </summary>
public class CRMTaskFormRun
{
    [Key]
    public int PkfTaskFormRun { get; set; }

    public int FkfTaskForm { get; set; }

    public string? DurationTime { get; set; }

    public string? Description { get; set; }

    public int FkfContect { get; set; }

    public DateTime CreatedDateTime { get; set; }
}
