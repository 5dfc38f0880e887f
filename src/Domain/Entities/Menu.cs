/*
 * A menu item of a system, with a path, icon, component, type and order; items nest through
 * ParentId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class Menu
{
    [Key]
    public int Id { get; set; }
    public int FkfSystem { get; set; }
    public string? Title { get; set; }
    public string? Path { get; set; }
    public string? IconType { get; set; }
    public string? Icon { get; set; }
    public string? Component { get; set; }
    public byte Type { get; set; }
    public byte AppOrder { get; set; }
    public int? ParentId { get; set; }
    public bool DefaultAccess { get; set; }

    /// <summary>
    /// This is a self-reference: Childrens holds the Menu rows whose ParentId is this Id, and it
    /// starts as an empty list.
    /// </summary>
    [ForeignKey(nameof(ParentId))]
    public virtual ICollection<Menu> Childrens { get; set; } = new List<Menu>();
}
