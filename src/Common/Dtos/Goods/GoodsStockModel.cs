/*
 * Pairs a good key with two non-nullable amounts that default to 0.
 */
namespace CrmWebApi.Application.Common.Dtos.Goods;
public class GoodsStockModel
{
    public int FkfGood { get; set; }
    public double amount1 { get; set; }
    public double amount2 { get; set; }
}
