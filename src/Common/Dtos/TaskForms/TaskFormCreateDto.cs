/*
 * Task form shape used on create, with the same members as TaskFormDto except that attachments are
 * AttachFileResponseEditedDto items that can carry raw bytes. Dates come as DateTime values with
 * parallel ...Fa strings. Several ids sit beside matching name strings. Only EndDateTime among the
 * DateTime members is nullable, so the others default to DateTime.MinValue when not sent. The
 * workflow and activity instance ids are JsonIgnore'd, so a JSON body can neither set nor show
 * them and code must fill them.
 */
using AutoMapper;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Mappings;
using RavandEngine.Application.Dtos.AttachFile;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.TaskForms;

public class TaskFormCreateDto : IMapFrom<CRMTaskForm>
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
    /// <summary>
    /// Excluded from JSON both ways, like FkfActivityInstance below.
    /// </summary>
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
    /// Starts as an empty list, so mapping or looping over it needs no null check.
    /// </summary>
    public List<AttachFileResponseEditedDto> AttachFile { get; set; } = [];
    [JsonIgnore]
    public int? FkfActivityInstance { get; set; }

    public int? WorkflowDefinitionId { get; set; }
    public int? FkfContactExecuteUser { get; set; }
    public string? ContactExecuteUser { get; set; }
    public int? FkfContactApproveUser { get; set; }
    public string? ContactApproveUser { get; set; }

    /// <summary>
    /// Registers the CRMTaskForm to TaskFormCreateDto map in both directions.
    /// </summary>
    public void Mapping(Profile profile)
    {
        // AutoMapper pairs members by name, so the ...Fa strings and name strings map only if
        // CRMTaskForm has members with those same names.
        profile.CreateMap<CRMTaskForm, TaskFormCreateDto>().ReverseMap();
    }
}
