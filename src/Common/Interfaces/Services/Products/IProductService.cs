/*
 * Synchronous goods lookups: a full list, and stock rows filtered by store and good keys.
 */
using CrmWebApi.Application.Common.Dtos.Goods;

namespace CrmWebApi.Application.Common.Interfaces.Services.Products;

public interface IProductService
{
    List<GoodsQueryModel> GetList();
    List<GoodsStockModel> GetProductStock(int fkfstore, int fkfGood);
}
