using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// The part of a payment (FkfPortion) allocated to a sale contract (table casportiondetail).
/// </summary>
public class CasPortionDetail
{
    [Key]
    public int PkfPortionDetail { get; set; }
    public int FkfPortion { get; set; }
    public int FkfContract { get; set; }
    public long Price { get; set; }
}
