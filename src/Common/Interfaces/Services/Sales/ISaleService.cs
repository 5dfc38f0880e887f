/*
 * Declares contract operations: reading and reporting contracts and their details, inserting and
 * updating them, checking a factor, recording weights, order numbers, bills of lading and treater
 * addresses, saving a contract on to storehouse documents or a trust record, PDF export, and
 * listing portions.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface ISaleService
{
    SalContractDetailDto GetContractDetailById(int id);
    SaleGetDto GetSale();
    /// <summary>
    /// Takes a long proforma key, although the other keys here are int.
    /// </summary>
    int GetContractPkf(long fkfPerforma);
    List<SaleQueryModel> ReportDailyPriceSale(SaleFilter filter);
    Response<int> Insert(ContractInsertModel model);
    Response<int> Update(ContractUpdateModel model);
    /// <summary>
    /// Takes the same model as Insert but returns contract detail rows instead of a key.
    /// </summary>
    Response<List<ContractDetailsDto>> CheckFactor(ContractInsertModel model);
    ContractUpdateModel GetById(int id);
    ContractDto GetWeight(int id);
    SalContractDto GetContractById(int id);
    Task<Response<int>> SetOrderNoPointInContractDetails(OrderNoPointInContractModel model, int pkfEmployee);
    Task<Response<int>> SetBillOfLadingInContract(BillOfLadingDto model, int empolyeeId);
    Task<Response<int>> SetTreaterAddress(SetTreaterAddressInContractDto model, int empolyeeId);
    Task<Response<int>> SetTreaterAddressAndTafzili2(SetTreaterAddressAndTafzili2InContractDto model, int empolyeeId);
    Response<int> SaveWeight(ContractWeightDto model, int userId);
    Response<int> PreToMain(PreToMainFactorDto model, int userId);
    Task<Response<int>> ConfirmContractWeight(ConfirmContractWeightRequestDto requestDto);
    Task<int> SaveToStoreHouseReturnAmani(int id, int employeeId);
    Task<int> SaveToStoreHouseResideKharid(int id, int employeeId);
    Task<int> SaveToStoreHouse(int id, int employeeId);
    /// <summary>
    /// Compared with IProformaService.ExportPdfDocument, its only extra parameter is a
    /// ContractPrintType, and it returns the document as bytes.
    /// </summary>
    Task<byte[]> ExportPdfDocument(int pkfContract, int pkfEmployee, string rootPath, ContractPrintType contractPrintType);
    Task<ContractWithTashimDto> getListPortionAllExport(int pkfContract);
    Task<List<PortionDataDto>> getListPortionAllImport(int FkfTreater, bool allImport);
    Task<bool> DeleteContractAsync(int id, int pkfEmployee);
    /// <summary>
    /// Returns a bare Task and takes the same key as SaveToSalTrust, which returns an int.
    /// </summary>
    Task SaveToSalTrustValidator(int PkfContract);
    Task<int> SaveToSalTrust(int PkfContract);


}
