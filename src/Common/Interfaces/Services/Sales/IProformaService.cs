/*
 * Declares the proforma lifecycle: create, update, read, delete and cancel proformas, look up
 * addresses by contact or treater, and save a proforma on to an order, buy contract or contract.
 * Several operations come in parallel forms: Insert, Update, GetById, Delete and GetAll each have
 * a NewMethod variant, while InsertProformaAsync, UpdateProformaAsync and GetProformaById work on
 * ProformaConfigDto.
 */
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Infrastructure.Helpers;
using SalProforma = CrmWebApi.Domain.Entities.SalProforma;
using Store = CrmWebApi.Domain.Entities.SalStore;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface IProformaService
{
    /// <summary>
    /// Returns the created proforma together with its store and contact as a tuple, instead of a
    /// key.
    /// </summary>
    Task<(SalProforma, Store,CrmWebApi.Domain.Entities.CRMContact)> OnlyCreateProforma(ProformaConfigDto model);
    Task<ProformaAddressDto> GetListAddressesByContact(int pkfContact);
    Task<ProformaAddressDto> GetListAddressesByTreater(int pkfTreater);
    Task<int> InsertAsync(ProformaCreateDto model);
    Task<int> InsertAsyncNewMethod(ProformaConfigDto model);
    Task<int> InsertProformaAsync(ProformaConfigDto model);
    Task<int> UpdateAsync(ProformaUpdateDto model);
    Task<int> UpdateAsyncNewMethod(ProformaConfigDto model);
    Task<int> UpdateProformaAsync(ProformaConfigDto model);
    Task ChangeContactOfProformaAsync(CRMContactAssignToTreaterDto dto);
    Task<ProformaGetDto> GetById(int id);
    Task<ProformaGetDto> GetByIdNewMethod(int id);
    Task<ProformaConfigDto> GetProformaById(int id);
    /// <summary>
    /// Synchronous, unlike DeleteNewMethod, which returns a Task.
    /// </summary>
    void Delete(int id);
    Task DeleteNewMethod(int id);
    Task CancelAsync(ProformaCancelDto dto);
    List<ProformaGetViewDto> SelectAll(string SearchStr);
    List<ProformaGetDto> GetAll();
    Task<List<ProformaGetDto>> GetAllNewMethod();
    List<AccountNumberDto> GetAccountNumber();
    bool IsfeeAgreementToFeeNotDiscount();
    Task<int> SaveToOrder(int id, int employeeId);
    Task<byte[]> ExportPdfDocument(int pkfProforma, int pkfEmployee, string rootPath);
    /// <summary>
    /// Tafzily2, treater address and memo are optional and default to null.
    /// </summary>
    Task<int> SaveToBuyContractFromFeeAgreement(int pkfProforma, int employeeId, int? Tafzily2 = null,
        string treaterAddress = null, string memo = null);

    /// <summary>
    /// Takes the same optional trio as the buy-contract save, plus an optional buy contract key.
    /// </summary>
    Task<int> SaveToContract(int pkfProforma, int EmployeeId, int? Tafzily2 = null, string treaterAddress = null
        , string memo = null, int? pkfBuyContranct = null);
    Task<long> GetContactEvalutedCreditAsync(int fkfContact);
    /// <summary>
    /// Has the same input and result types as IFeeCalculatorFromFeeAgreement.GetCalculationForFee.
    /// </summary>
    Task<ProformaCalcDto> GetCalculationForProforma(ProformaCalcInputDto input);
    Task<int> GetRelatedStore(int pkfProforma);
}
