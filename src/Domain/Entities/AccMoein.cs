using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A subsidiary account (moein) of one accounting year, under a general ledger account (kol).
/// </summary>
public class AccMoein
{
    [Key]
    public int PkfMoein { get; set; }
    public string? MoeinCode { get; set; }
    public string? MoeinName { get; set; }
    public int FkfKol { get; set; }
    public int AccYear { get; set; }

    [ForeignKey(nameof(FkfKol))]
    public virtual AccKol? Kol { get; set; }
}
