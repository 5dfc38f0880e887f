/*
 * Synchronous CRUD for cut request details, which can be read or deleted by their own key, a
 * contract or a contract detail. Inserts and updates take lists together with an accounting year.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales.CutRequest;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface ICutRequestDetailService
{
    Response<GetCutRequestDetailDto> GetById(int pkfCutRequestDetail);
    Response<List<GetCutRequestDetailDto>> GetByPkfContract(int PkfContract);
    Response<List<GetCutRequestDetailDto>> GetByPkfContractDetail(int PkfContractDetail);
    Response<bool> Insert(List<AddCutRequestDetailDto> inputs, int accYear);
    Response<bool> Update(List<UpdateCutRequestDetailDto> inputs, int accYear);
    Response<bool> Delete(int pkfCutRequestDetail);
    Response<bool> DeleteByPkfContractDetail(int pkfContractDetail);
    Response<bool> DeleteByPkfContract(int PkfContract);
    /// <summary>
    /// Returns a decimal density from length, width, order amount and good key, and unlike the
    /// other members it is not wrapped in a Response.
    /// </summary>
    decimal CalcDensity(decimal lenght, decimal width, int amountOrder, int fkfGood);
}
