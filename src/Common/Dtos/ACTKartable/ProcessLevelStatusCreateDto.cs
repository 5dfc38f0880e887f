/*
 * Input for recording a status on an activity, made of activity, action, status, level and
 * employee ids plus a memo. The memo defaults to an empty string, not null.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public class ProcessLevelStatusCreateDto
{
    public int FkfActivity { get; set; }
    public int FkfAction { get; set; }
    public int FkfStatus { get; set; }
    public int FkfLevel { get; set; }
    public int FkfEmployee { get; set; }
    public string Memo { get; set; } = string.Empty;
}
