/*
 * Maps one sale order line: the DataAnnotations [Key] marks PkfSaleOrderDetail as its key, and
 * FkfSaleOrder points at the order the line belongs to.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A line of a sale order (table salsaleorderdetail); the columns of SaleOrderDetailDto.
/// </summary>
public class SalSaleOrderDetail
{
    [Key]
    public int PkfSaleOrderDetail { get; set; }
    public int FkfSaleOrder { get; set; }
    public int FkfStore { get; set; }
    public int FkfGood { get; set; }
    public double Amount1 { get; set; }
    public double Amount2 { get; set; }
    public double Fee { get; set; }
    public double CommisinFee { get; set; }
    public int CalcBase { get; set; }
    public string? Memo { get; set; }
    public int FkfOrderStatus { get; set; }
    public int? FkfPorterage { get; set; }
    /// <summary>
    /// Nullable, so a line can have no deleted flag at all as well as true or false.
    /// </summary>
    public bool? IsDeleted { get; set; }
}
