/*
 * Activity contract that records a process level status and inserts or updates contracts. It also
 * returns list and info views, plus the status or full level history for an id. Insert and Update
 * return an int id inside Response, while InsertProcessLevelStatus returns only a bool.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;

namespace CrmWebApi.Application.Common.Interfaces.Services.Activity;

public interface IActivityService
{
    bool InsertProcessLevelStatus(ProcessLevelStatusCreateDto dto);
    SaleGetDto GetList();
    Response<int> Insert(ContractInsertModel model);
    SaleGetDto GetInfo();
    ContractDto GetStatus(int id);
    List<ContractDto> GetFullLevel(int id);
    Response<int> Update(ContractDto model);
}
