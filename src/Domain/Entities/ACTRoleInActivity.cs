/*
 * Entity holding only its key, PkfRoleInActivity.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTRoleInActivity
{
    [Key]
    public int PkfRoleInActivity { get; set; }
}
