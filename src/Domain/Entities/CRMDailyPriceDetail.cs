using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// One line of a daily price list (table crmdailypricedetail): price, discount limits, usance and
/// salable inventory of one goods in one store for one project.
/// </summary>
public class CRMDailyPriceDetail
{
    [Key]
    public int PkfCRMDailyPriceDetail { get; set; }
    public int FkfCrmDailyPrice { get; set; }
    public int FkfGood { get; set; }
    public int FkfStore { get; set; }
    public int FkfProject { get; set; }
    public int? Usance { get; set; }
    public int? UsanceWeight { get; set; }
    public int SalableInventory { get; set; }
    public int Fee1 { get; set; }
    public int? Fee2 { get; set; }
    public int? Discount1 { get; set; }
    public int? Discount2 { get; set; }
    public string? Description { get; set; }
    public string? validityDateInventoryStart { get; set; }
    public string? validityDateInventoryEnd { get; set; }
    public int CreateUser { get; set; }
    public string? CreateDate { get; set; }
    public string? CreateTime { get; set; }
    public int? EditUser { get; set; }
    public string? EditDate { get; set; }
    public string? EditTime { get; set; }
}
