/*
 * Task form read shape, with the same members as TaskFormCreateDto except that attachments are
 * AttachFileRequestDto items. FkfWorkflowInstance and FkfActivityInstance are JsonIgnore'd, so
 * responses never include them. Mapping registers the AutoMapper link with CRMTaskForm.
 */
using AutoMapper;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Mappings;
using RavandEngine.Application.Dtos.AttachFile;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.TaskForms;

public class TaskFormDto : IMapFrom<CRMTaskForm>
{
    public int? PkfTaskForm { get; set; }
    public int? ParentId { get; set; }
    public long? Code { get; set; }
    public string? Title { get; set; } = null!;
    public DateTime StartDateTime { get; set; }
    public string? StartDateTimeFa { get; set; }
    public DateTime? EndDateTime { get; set; }
    public string? EndDateTimeFa { get; set; }
    public DateTime DeadLineDateTime { get; set; }
    public string? DeadLineDateTimeFa { get; set; }
    [JsonIgnore]
    public int? FkfWorkflowInstance { get; set; }
    public int FkfTaskFormType { get; set; }
    public string? TaskFormType { get; set; }
    public int FkfBaseInfoPriority { get; set; }
    public string? BaseInfoPriority { get; set; }
    public string? Description { get; set; }
    public bool IsActive { get; set; }
    public int FkfContactCreateUser { get; set; }
    public DateTime CreateDateTime { get; set; }
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public List<AttachFileRequestDto> AttachFile { get; set; } = [];
    [JsonIgnore]
    public int? FkfActivityInstance { get; set; }

    public int? WorkflowDefinitionId { get; set; }
    public int? FkfContactExecuteUser { get; set; }
    public string? ContactExecuteUser { get; set; }
    public int? FkfContactApproveUser { get; set; }
    public string? ContactApproveUser { get; set; }

    /// <summary>
    /// Adds the CRMTaskForm to TaskFormDto map and, through ReverseMap, the DTO to entity map.
    /// </summary>
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CRMTaskForm, TaskFormDto>().ReverseMap();
    }
}
