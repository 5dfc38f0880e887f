/*
 * Web form settings for one form name and system, which hold its field configs.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class GenWebFormConfig
{
    [Key]
    public int PkfWebFormConfig { get; set; }
    public string? FormName { get; set; }
    public int FkfSystem { get; set; }

    /// <summary>
    /// This collection is loaded through GenWebFormFieldConfig.FkfWebFormConfig and starts as an
    /// empty list.
    /// </summary>
    [ForeignKey(nameof(GenWebFormFieldConfig.FkfWebFormConfig))]
    public virtual ICollection<GenWebFormFieldConfig> GenWebFormFieldConfigs { get; set; } = new List<GenWebFormFieldConfig>();
}
