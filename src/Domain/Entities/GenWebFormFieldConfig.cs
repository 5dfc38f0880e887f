/*
 * Per-field settings of a web form: a caption, system, visible, mandatory and read-only flags, a
 * default value, an order, and who last edited it and when.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenWebFormFieldConfig
{
    [Key]
    public int PkfWebFormFieldConfig { get; set; }
    public int FkfWebFormConfig { get; set; }
    public string? FieldName { get; set; }
    public string? Caption { get; set; }
    public bool IsSystem { get; set; }
    public bool IsVisible { get; set; }
    public bool IsMandatory { get; set; }
    public bool IsReadOnly { get; set; }
    public string? DefaultValue { get; set; }
    public int? OrderBy { get; set; }
    public int? EditedUser { get; set; }
    public DateTime? EditedDateTime { get; set; }
}
