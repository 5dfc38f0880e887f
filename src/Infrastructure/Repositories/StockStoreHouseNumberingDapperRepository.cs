using CrmWebApi.Application.Common.Dtos.SalStoreHouse;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;
using SqlServerDialect;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// Stock per goods, store and project of a year, beside what open proformas reserve (their lines neither issued from
/// the store nor in a contract).
/// </summary>
public class StockStoreHouseNumberingDapperRepository(CrmDbContext context) : DapperRepository<GetStockStoreHouseNumberingWithProformaDto>(context), IStockStoreHouseNumberingDapperRepository
{
    /// <summary>
    /// The rows of the year (and store, when given) that the caller's where-fragment selects (over accyear,
    /// fkfgood, fkfstore, fkfproject, fkfgoodsmatter, fkfgroupgood1..3, goodname). Amount is the stock (receipts,
    /// FkfType 1, less issues), ProformaAmount what open proformas reserve, AmountForSale and AmountForProforma
    /// the stock they leave free. With zero also the rows whose stock is zero.
    /// </summary>
    public async Task<List<GetStockStoreHouseNumberingWithProformaDto>> GetStockStoreHouseNumberingWithProforma(
        string? strSearch, int? FkfStore, int accYear, bool zero = false)
    {
        var connection = await OpenConnectionAsync();
        return (await connection.QueryAsync<GetStockStoreHouseNumberingWithProformaDto>(TSqlDialect.ToPostgres(
            $@"select * from (
                   select k.accyear, k.fkfgood, k.fkfstore, k.fkfproject, g.goodcode, g.goodname, s.storename,
                          g.fkfgoodsmatter, g.fkfgroupgood1, g.fkfgroupgood2, g.fkfgroupgood3, g.vattax,
                          k.amount1::float8 as amount1, k.amount2::float8 as amount2,
                          k.proformaamount1::float8 as proformaamount1, k.proformaamount2::float8 as proformaamount2,
                          (k.amount1 - k.proformaamount1)::float8 as amountforsale1, (k.amount2 - k.proformaamount2)::float8 as amountforsale2,
                          (k.amount1 - k.proformaamount1)::float8 as amountforproforma1, (k.amount2 - k.proformaamount2)::float8 as amountforproforma2
                   from (select accyear, fkfstore, fkfproject, fkfgood, sum(a1) as amount1, sum(a2) as amount2,
                                sum(p1) as proformaamount1, sum(p2) as proformaamount2
                         from (select h.accyear, h.fkfstore, coalesce(h.fkfproject, 0) as fkfproject, d.fkfgoods as fkfgood,
                                      case when h.fkftype = 1 then d.amount1 else -d.amount1 end as a1,
                                      case when h.fkftype = 1 then d.amount2 else -d.amount2 end as a2, 0 as p1, 0 as p2
                               from salstorehouse h join salstorehousedetail d on d.fkfstorehouse = h.pkfstorehouse
                               union all
                               select p.accyear, d.fkfstore, coalesce(p.fkfproject, 0), d.fkfgoods, 0, 0, d.amount1, d.amount2
                               from salproforma p join salproformadetail d on d.fkfproforma = p.pkfproforma
                               where d.fkfcontract is null and d.isdeleted is not true
                                 and not exists (select 1 from salstorehouse ih join salstorehousedetail id on id.fkfstorehouse = ih.pkfstorehouse
                                                 where ih.fkfproforma = p.pkfproforma and ih.fkftype = 2 and id.fkfgoods = d.fkfgoods)) m
                         where accyear = @accYear and (@FkfStore::int is null or fkfstore = @FkfStore)
                         group by accyear, fkfstore, fkfproject, fkfgood
                         having @zero or sum(a1) <> 0 or sum(a2) <> 0) k
                   join salgoods g on g.pkfgood = k.fkfgood
                   join salstore s on s.pkfstore = k.fkfstore) x
               where {strSearch}"), new { FkfStore, accYear, zero }, Transaction)).ToList();
    }
}
