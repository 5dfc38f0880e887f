/*
 * Returned run shape: the create members plus PkfTaskFormRun and ContactName. Here FkfContect and
 * CreatedDateTime are serialised, unlike the create DTO.
 */
using RavandEngine.Application.Dtos.AttachFile;

namespace CrmWebApi.Application.Common.Dtos.TaskFormRun;

public class TaskFormRunDto
{
    public int PkfTaskFormRun { get; set; }
    public int FkfTaskForm { get; set; }
    public string? DurationTime { get; set; }
    public string? Description { get; set; }
    public List<AttachFileRequestDto> AttachFile { get; set; } = [];
    public string? ContactName { get; set; }
    public int FkfContect { get; set; }
    public DateTime CreatedDateTime { get; set; }
}
