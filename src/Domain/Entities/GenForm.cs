/*
 * A form definition with its system, layout bytes, form type, SkChar and key type, and its grids.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class GenForm
{
    [Key]
    public int PkfForm { get; set; }
    public string? FormName { get; set; }
    public int? FkfSystem { get; set; }
    public byte[]? LayoutFile { get; set; }
    public int FkftypeForm { get; set; }
    public string? SkChar { get; set; }
    public int? FkfKeyType { get; set; }

    /// <summary>
    /// GenFormGrids is filled through GenFormGrid.FkfForm and starts as an empty list.
    /// </summary>
    [ForeignKey(nameof(GenFormGrid.FkfForm))]
    public virtual ICollection<GenFormGrid> GenFormGrids { get; set; } = new List<GenFormGrid>();
}
