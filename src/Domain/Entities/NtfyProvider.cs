/*
 * A notification provider with names, a template, a DllName, a description and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class NtfyProvider
{
    [Key]
    public int Id { get; set; }
    public string? EnName { get; set; }
    public string? Title { get; set; }
    public string? TemplateName { get; set; }
    public string? Template { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// ServerAddress, UserName, Password and ApiKey are all nullable strings.
    /// </summary>
    public string? ServerAddress { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }
    public string? ApiKey { get; set; }
    public string? DllName { get; set; }
    public bool? IsActive { get; set; }
}
