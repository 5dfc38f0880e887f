using CrmWebApi.Application.Common.Dtos.Reports;
using Dapper;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class StoreHouseService
{
    /// <summary>
    /// The stock of a goods in a store (receipts, FkfType 1, less issues) in the year, or in every year when it is
    /// null: amount1 over all projects, amountMandehProject for the given project; with their names and codes.
    /// Null when the goods or the store is unknown.
    /// </summary>
    public ReportGoodsFlowDto GetReportGoodReport(int fkfStore, int fkfGood, int fkfProject, int? accYear)
        => context.Database.GetDbConnection().QueryFirstOrDefault<ReportGoodsFlowDto>(
            @"select coalesce(sum(m.amount), 0)::int as amount1,
                     coalesce(sum(m.amount) filter (where m.fkfproject = @fkfProject), 0)::int as amountmandehproject,
                     g.goodname, g.goodcode, s.storename, s.storecode,
                     coalesce(t.fullname, t.name) as project, t.treatercode as projectcode
              from salgoods g
              cross join salstore s
              left join gentreater t on t.pkftreater = @fkfProject
              left join (select h.fkfstore, h.fkfproject, d.fkfgoods,
                                case when h.fkftype = 1 then d.amount1 else -d.amount1 end as amount
                         from salstorehouse h
                         join salstorehousedetail d on d.fkfstorehouse = h.pkfstorehouse
                         where @accYear::int is null or h.accyear = @accYear) m
                     on m.fkfstore = s.pkfstore and m.fkfgoods = g.pkfgood
              where g.pkfgood = @fkfGood and s.pkfstore = @fkfStore
              group by g.goodname, g.goodcode, s.storename, s.storecode, t.fullname, t.name, t.treatercode",
            new { fkfStore, fkfGood, fkfProject, accYear });
}
