/*
 * Declares ProformaService with its primary-constructor dependencies: the EF Core context, the
 * unit of work and the service provider, which all parts of the partial class share. Every member
 * declared here throws NotSupportedException. Creating, reading, listing, deleting, ordering and
 * printing proformas are handled by the members in the other parts.
 */
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Infrastructure.Helpers;
using SalProforma = CrmWebApi.Domain.Entities.SalProforma;
using Store = CrmWebApi.Domain.Entities.SalStore;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// Proformas on the database. Each job's members stand in their own file of this partial class; a member that no job calls throws.
/// </summary>
public partial class ProformaService(CrmDbContext context, ISadraUnitOfWork unitOfWork, IServiceProvider services) : IProformaService
{
    /// <summary>
    /// Neither address lookup is available; any key throws.
    /// </summary>
    public Task<ProformaAddressDto> GetListAddressesByContact(int pkfContact)
        => throw new NotSupportedException();

    public Task<ProformaAddressDto> GetListAddressesByTreater(int pkfTreater)
        => throw new NotSupportedException();

    /// <summary>
    /// All six insert and update variants throw. OnlyCreateProforma is the member of this class
    /// that stores a new proforma.
    /// </summary>
    public Task<int> InsertAsync(ProformaCreateDto model)
        => throw new NotSupportedException();

    public Task<int> InsertAsyncNewMethod(ProformaConfigDto model)
        => throw new NotSupportedException();

    public Task<int> InsertProformaAsync(ProformaConfigDto model)
        => throw new NotSupportedException();

    public Task<int> UpdateAsync(ProformaUpdateDto model)
        => throw new NotSupportedException();

    public Task<int> UpdateAsyncNewMethod(ProformaConfigDto model)
        => throw new NotSupportedException();

    public Task<int> UpdateProformaAsync(ProformaConfigDto model)
        => throw new NotSupportedException();

    public Task ChangeContactOfProformaAsync(CRMContactAssignToTreaterDto dto)
        => throw new NotSupportedException();

    /// <summary>
    /// Reading one proforma works through GetById; both this method and GetProformaById throw.
    /// </summary>
    public Task<ProformaGetDto> GetByIdNewMethod(int id)
        => throw new NotSupportedException();

    public Task<ProformaConfigDto> GetProformaById(int id)
        => throw new NotSupportedException();

    /// <summary>
    /// Delete removes a proforma; this asynchronous variant throws.
    /// </summary>
    public Task DeleteNewMethod(int id)
        => throw new NotSupportedException();

    public Task CancelAsync(ProformaCancelDto dto)
        => throw new NotSupportedException();

    /// <summary>
    /// Both GetAll variants throw; SelectAll lists proformas with their lines.
    /// </summary>
    public List<ProformaGetDto> GetAll()
        => throw new NotSupportedException();

    public Task<List<ProformaGetDto>> GetAllNewMethod()
        => throw new NotSupportedException();

    public List<AccountNumberDto> GetAccountNumber()
        => throw new NotSupportedException();

    public bool IsfeeAgreementToFeeNotDiscount()
        => throw new NotSupportedException();

    /// <summary>
    /// Both contract-saving members throw whatever their arguments. SaveToOrder is the conversion
    /// of a proforma that this class performs.
    /// </summary>
    public Task<int> SaveToBuyContractFromFeeAgreement(int pkfProforma, int employeeId, int? Tafzily2 = null, string treaterAddress = null, string memo = null)
        => throw new NotSupportedException();

    public Task<int> SaveToContract(int pkfProforma, int EmployeeId, int? Tafzily2 = null, string treaterAddress = null , string memo = null, int? pkfBuyContranct = null)
        => throw new NotSupportedException();

    public Task<long> GetContactEvalutedCreditAsync(int fkfContact)
        => throw new NotSupportedException();

    /// <summary>
    /// Throws. The same input and result types are computed by
    /// FeeCalculatorFromFeeAgreement.GetCalculationForFee.
    /// </summary>
    public Task<ProformaCalcDto> GetCalculationForProforma(ProformaCalcInputDto input)
        => throw new NotSupportedException();

    public Task<int> GetRelatedStore(int pkfProforma)
        => throw new NotSupportedException();
}
