/*
 * Sale order CRUD in which Insert and Update return Response-wrapped ints, plus saving an order to
 * goods requests and deleting such a request with its order.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface ISaleOrderService
{
    Response<int> Insert(SaleOrderCreateDto model);
    Response<int> Update(SaleOrderDto model);
    SaleOrderDto GetById(int id);
    void Delete(int id);
    Task<List<SaleOrderDto>> GetAll();
    Task<int> SaveToRequestGoods(int pkfOrder, int pkfEmployee);
    Task<int> SaveToRequestGoodsGeheireGhatei(int pkfOrder, int pkfEmployee);
    Task<bool> DeleteRequestGoodsAndOrder(int pkfRequestGoods, int pkfEmployee);
    /// <summary>
    /// Returns a bare Task, so its outcome shows only as completion or a fault.
    /// </summary>
    Task ValidateNoRelevantTracingForRequestGoods(int pkfRequestGoods);
}
