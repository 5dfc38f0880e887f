using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A line of a store-house document (table salstorehousedetail): a goods quantity in its two units.
/// </summary>
public class SalStoreHouseDetail
{
    [Key]
    public int PkfStoreHouseDetail { get; set; }
    public int FkfStoreHouse { get; set; }
    public int FkfGoods { get; set; }
    public decimal Amount1 { get; set; }
    public decimal Amount2 { get; set; }
    public string? OrderNo { get; set; }
    public string? Memo { get; set; }
}
