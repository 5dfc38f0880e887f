/*
 * Loads one price list in two queries on the context's own connection, inside the context's
 * current transaction when there is one. The header is read first. Only when the header exists are
 * its detail lines read and attached to it.
 */
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// Price lists read with their lines' goods, store and project names and codes.
/// </summary>
public class CrmDailyPriceDapperRepository(CrmDbContext context)
    : DapperRepository<CRMDailyPriceByIdQueryDto>(context), ICrmDailyPriceDapperRepository
{
    /// <summary>The price list and its lines (with the goods' VAT rate); null when there is none.</summary>
    public async Task<CRMDailyPriceByIdQueryDto> GetCRMDailyPriceByIdAsync(int id)
    {
        // The same connection serves both queries. Passing Transaction puts them in any
        // transaction begun on the context.
        var connection = await OpenConnectionAsync();
        var price = await connection.QueryFirstOrDefaultAsync<CRMDailyPriceByIdQueryDto>(
            @"select pkfcrmdailyprice, accyear, version, validityfromdate, validityfromtime, validitytodate, validitytotime
              from crmdailyprice where pkfcrmdailyprice = @id", new { id }, Transaction);
        // Returning here skips the detail query for an id with no price list.
        if (price == null)
            return null;
        // Lines are ordered by their id. Left joins keep lines whose goods, store or project are
        // missing, with null names. The project name falls back from fullname to name. vattax
        // falls back to 0. A price list with no lines gets an empty list, not null.
        price.CrmDailyPriceDetailQueryDtos = (await connection.QueryAsync<CRMDailyPriceDetailByIdQueryDto>(
            @"select d.pkfcrmdailypricedetail, d.fkfgood, d.fkfstore, d.fkfproject, d.usance, d.usanceweight, d.salableinventory,
                     d.fee1, d.fee2, d.discount1, d.discount2, d.description, d.validitydateinventorystart, d.validitydateinventoryend,
                     g.goodcode, g.goodname, s.storecode, s.storename, t.treatercode as projectcode,
                     coalesce(t.fullname, t.name) as project, coalesce(g.vattax, 0) as vattax
              from crmdailypricedetail d
              left join salgoods g on g.pkfgood = d.fkfgood
              left join salstore s on s.pkfstore = d.fkfstore
              left join gentreater t on t.pkftreater = d.fkfproject
              where d.fkfcrmdailyprice = @id
              order by d.pkfcrmdailypricedetail", new { id }, Transaction)).ToList();
        return price;
    }
}
