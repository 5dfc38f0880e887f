/*
 * A process by key and title; ACTProcessLevel rows point to it.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTProcess
{
    [Key]
    public int PkfProcess { get; set; }
    public string? ProcessTitle { get; set; }
}
