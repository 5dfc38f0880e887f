/*
 * Implements ISaleService for sale contracts, with each member below throwing
 * NotSupportedException as soon as it is called. The type still satisfies the interface, so it can
 * be constructed with its database context, unit of work and service provider and handed to
 * callers. Callers learn that an operation is unsupported only at run time, when the member is
 * invoked. Neither compilation nor construction reports it.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// Contracts (sales) on the database. Each job's members stand in their own file of this partial class; a member that no job calls throws.
/// </summary>
public partial class SaleService(CrmDbContext context, ISadraUnitOfWork unitOfWork, IServiceProvider services) : ISaleService
{
    /// <summary>
    /// Read members such as this one and GetSale, GetById and GetWeight return no default value.
    /// They throw, so a caller cannot mistake an unsupported lookup for an empty result.
    /// </summary>
    public SalContractDetailDto GetContractDetailById(int id)
        => throw new NotSupportedException();

    public SaleGetDto GetSale()
        => throw new NotSupportedException();

    public int GetContractPkf(long fkfPerforma)
        => throw new NotSupportedException();

    public List<SaleQueryModel> ReportDailyPriceSale(SaleFilter filter)
        => throw new NotSupportedException();

    /// <summary>
    /// Insert, Update and CheckFactor throw rather than return a Response carrying errors. A caller
    /// that only inspects the Response must also handle the exception.
    /// </summary>
    public Response<int> Insert(ContractInsertModel model)
        => throw new NotSupportedException();

    public Response<int> Update(ContractUpdateModel model)
        => throw new NotSupportedException();

    public Response<List<ContractDetailsDto>> CheckFactor(ContractInsertModel model)
        => throw new NotSupportedException();

    public ContractUpdateModel GetById(int id)
        => throw new NotSupportedException();

    public ContractDto GetWeight(int id)
        => throw new NotSupportedException();

    /// <summary>
    /// This member is not marked async, so the exception is raised at the call itself, before any
    /// Task exists. A caller sees it at the call expression, not when awaiting a faulted task. The
    /// same holds for every Task-returning member below.
    /// </summary>
    public Task<Response<int>> SetOrderNoPointInContractDetails(OrderNoPointInContractModel model, int pkfEmployee)
        => throw new NotSupportedException();

    public Task<Response<int>> SetBillOfLadingInContract(BillOfLadingDto model, int empolyeeId)
        => throw new NotSupportedException();

    public Task<Response<int>> SetTreaterAddress(SetTreaterAddressInContractDto model, int empolyeeId)
        => throw new NotSupportedException();

    public Task<Response<int>> SetTreaterAddressAndTafzili2(SetTreaterAddressAndTafzili2InContractDto model, int empolyeeId)
        => throw new NotSupportedException();

    public Response<int> SaveWeight(ContractWeightDto model, int userId)
        => throw new NotSupportedException();

    public Response<int> PreToMain(PreToMainFactorDto model, int userId)
        => throw new NotSupportedException();

    public Task<Response<int>> ConfirmContractWeight(ConfirmContractWeightRequestDto requestDto)
        => throw new NotSupportedException();

    public Task<int> SaveToStoreHouseReturnAmani(int id, int employeeId)
        => throw new NotSupportedException();

    public Task<int> SaveToStoreHouseResideKharid(int id, int employeeId)
        => throw new NotSupportedException();

    public Task<int> SaveToStoreHouse(int id, int employeeId)
        => throw new NotSupportedException();

    public Task<bool> DeleteContractAsync(int id, int pkfEmployee)
        => throw new NotSupportedException();

    /// <summary>
    /// Returns a plain Task, so it has no result even when awaited. Like its neighbours, it throws
    /// at the call.
    /// </summary>
    public Task SaveToSalTrustValidator(int PkfContract)
        => throw new NotSupportedException();

    public Task<int> SaveToSalTrust(int PkfContract)
        => throw new NotSupportedException();
}
