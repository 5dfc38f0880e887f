using CrmWebApi.Application.Common.Dtos.Reports;
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// Store-house receipts and stock on the database. Each job's members stand in their own file of this partial class; a member that no job calls throws.
/// </summary>
public partial class StoreHouseService(CrmDbContext context, ISadraUnitOfWork unitOfWork, IServiceProvider services) : IStoreHouseService
{
    public Task<bool> ChangeStateToFinal(int pkfStoreHouse, int employeeId)
        => throw new NotSupportedException();

    public Task<byte[]> ExportPdfDocument(int pkfStoreHouse, string rootPath)
        => throw new NotSupportedException();

    public Task<int> SaveToStoreHouse(CrmRequestGoodByIdQueryDto input, int employeeId)
        => throw new NotSupportedException();
}
