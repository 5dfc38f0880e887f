/*
 * Request body for recording a task form run. AttachFile starts empty. FkfContect and
 * CreatedDateTime are JsonIgnore'd, so code must set them rather than the client.
 */
using RavandEngine.Application.Dtos.AttachFile;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.TaskFormRun;

public class TaskFormRunCreateDto
{
    public int FkfTaskForm { get; set; }
    public string? DurationTime { get; set; }
    public string? Description { get; set; }
    public List<AttachFileRequestDto> AttachFile { get; set; } = [];
    [JsonIgnore]
    public int FkfContect { get; set; }
    [JsonIgnore]
    public DateTime CreatedDateTime { get; set; }
}
