/*
 * A grid on a form, with a byte TypeId, a style, an optional user, and the strings SpName and
 * InputParams.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenFormGrid
{
    [Key]
    public int PkfFormGrid { get; set; }
    public int FkfForm { get; set; }
    public string? GridName { get; set; }
    public byte TypeId { get; set; }
    public string? Style { get; set; }
    public int? UserId { get; set; }
    public string? SpName { get; set; }
    public string? InputParams { get; set; }
}
