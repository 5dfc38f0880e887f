/*
 * Entity for a sale order header with delivery, party and store references; its lines come through
 * SalSaleOrderDetails.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A sale order (table salsaleorder), made from a proforma (FkfProforma); the columns of SaleOrderDto.
/// FkfCrmRequestGood is the first goods request made from it.
/// </summary>
public class SalSaleOrder
{
    [Key]
    public int PkfSaleOrder { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    public string? OrderDate { get; set; }
    public int Usance { get; set; }
    public string? PayoffDate { get; set; }
    public bool Weight { get; set; }
    public string? Address { get; set; }
    /// <summary>
    /// AddressNo is a non-nullable long here but a long? on SalProforma, so copying a proforma's
    /// value needs a default for null.
    /// </summary>
    public long AddressNo { get; set; }
    public int? FkfTreaterTafzili { get; set; }
    public int? FkfSeller { get; set; }
    public int? FkfProject { get; set; }
    public int? FkfCity { get; set; }
    public int? FkfStore { get; set; }
    public int? FkfTreater { get; set; }
    public int? FkfProforma { get; set; }
    public int? FkfCrmRequestGood { get; set; }
    public string? Memo { get; set; }
    public string? Getter { get; set; }
    public string? StoreNo { get; set; }
    public int? FkfEmployee { get; set; }
    public string? EditDate { get; set; }

    /// <summary>
    /// On a collection, ForeignKey names the key on the dependent type, so
    /// SalSaleOrderDetail.FkfSaleOrder links each line to PkfSaleOrder. The list starts empty
    /// rather than null.
    /// </summary>
    [ForeignKey(nameof(SalSaleOrderDetail.FkfSaleOrder))]
    public virtual ICollection<SalSaleOrderDetail> SalSaleOrderDetails { get; set; } = new List<SalSaleOrderDetail>();
}
