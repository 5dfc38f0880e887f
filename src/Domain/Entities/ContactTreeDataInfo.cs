using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// The access data of one contact in the contacts' tree, one row per contact.
/// </summary>
public class ContactTreeDataInfo
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int FkfContact { get; set; }

    public string? ContactAccess { get; set; }
}
