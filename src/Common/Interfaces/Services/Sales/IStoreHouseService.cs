/*
 * Storehouse operations: save a storehouse document to a contract, change one to final, export it
 * to PDF, report goods flow by store, good and project, and create one from a goods-request query
 * result.
 */
using CrmWebApi.Application.Common.Dtos.Reports;
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface IStoreHouseService
{
    Task<int> SaveToContract(int id,int employeeId);
    Task<bool> ChangeStateToFinal(int pkfStoreHouse, int employeeId);
    Task<byte[]> ExportPdfDocument(int pkfStoreHouse, string rootPath);
    ReportGoodsFlowDto GetReportGoodReport(int fkfStore, int fkfGood, int fkfProject, int? accYear);

    Task<int> SaveToStoreHouse(CrmRequestGoodByIdQueryDto input, int employeeId);

}
