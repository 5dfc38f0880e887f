/*
 * Purchase contract that inserts and updates contracts, returning an int id, and loads an update
 * model by id.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;

namespace CrmWebApi.Application.Common.Interfaces.Services.Buy;

public interface IBuyService
{
    Response<int> Insert(ContractInsertModel model);
    Response<int> Update(ContractInsertModel model);

    ContractUpdateModel GetById(int id);
}
