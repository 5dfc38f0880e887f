/*
 * A filter field on a form: a field name, a title, a component type, an IsBasic flag and an
 * optional endpoint string.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenFormFilter
{
    [Key]
    public int Id { get; set; }
    public string FieldName { get; set; } = null!;
    public string? Title { get; set; }
    public string ComponentType { get; set; } = null!;
    public int FkfForm { get; set; }
    public bool IsBasic { get; set; }
    public string? Endpoint { get; set; }
}
