/*
 * A contact group kind, by title, that CRMContactGroups rows link contacts to.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMContactGroupType
{
    [Key]
    public int PKFContactGroupType { get; set; }

    public string? GroupTitle { get; set; }
}
