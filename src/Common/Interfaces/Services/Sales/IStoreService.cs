/*
 * Lists stores for one accounting year as StoreGetDto rows.
 */
using CrmWebApi.Application.Common.Dtos.Sales.Stores;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface IStoreService
{
    List<StoreGetDto> GetList(int accYear);
}
