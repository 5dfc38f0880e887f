/*
 * Loads one goods request in two queries on the context's connection and current transaction. The
 * header comes first, joined to the contacts that created and edited it, to the party table twice
 * (treater and project) and to its store. Only when the header exists are its lines, with their
 * goods, read and attached to it.
 */
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// Dapper queries for goods requests, running on the EF context's connection.
/// </summary>
public class CrmRequestGoodDapperRepository(CrmDbContext context)
    : DapperRepository<CrmRequestGoodByIdQueryDto>(context), ICrmRequestGoodDapperRepository
{
    /// <summary>
    /// The goods request with the names and codes of its treater, project (a party too), store, creator and
    /// editor, and its lines with their goods; null when there is none.
    /// </summary>
    public async Task<CrmRequestGoodByIdQueryDto> GetCrmRequestGoodByIdAsync(int id)
    {
        // The connection is opened once and reused for the lines query.
        var connection = await OpenConnectionAsync();
        // concat treats a null part as empty, trim removes the space that remains, and nullif
        // turns an empty name into null: name "A" with no family gives "A". gentreater is joined
        // twice under aliases t and p, so the treater's and the project's codes come from separate
        // rows. requesteddatem is cast to a PostgreSQL timestamp before mapping.
        var header = await connection.QueryFirstOrDefaultAsync<CrmRequestGoodByIdQueryDto>(
            @"select r.pkfcrmrequestgood, r.serial, r.accyear, r.fkfstatus, r.fkfproject, r.fkfstore, r.fkftreater,
                     r.description, r.requesteddate, r.requesteddatem::timestamp as requesteddatem, r.createdate, r.editdate,
                     nullif(trim(concat(cc.name, ' ', cc.family)), '') as creatorname,
                     nullif(trim(concat(ce.name, ' ', ce.family)), '') as editorname,
                     t.fullname as treatername, t.treatercode, p.fullname as projectname, p.treatercode as projectcode,
                     s.storename, s.storecode
              from crmrequestgood r
              left join crmcontact cc on cc.pkfcontact = r.fkfcontactcreator
              left join crmcontact ce on ce.pkfcontact = r.fkfcontacteditor
              left join gentreater t on t.pkftreater = r.fkftreater
              left join gentreater p on p.pkftreater = r.fkfproject
              left join salstore s on s.pkfstore = r.fkfstore
              where r.pkfcrmrequestgood = @id", new { id }, Transaction);
        // A missing request returns null without running the lines query.
        if (header == null)
            return null;
        // Lines are ordered by their id. The left join keeps lines whose fkfgoods matches no goods
        // row, leaving goodname and goodcode null.
        header.CrmRequestGoodDetailQueryDtos = (await connection.QueryAsync<CrmRequestGoodDetailQueryDto>(
            @"select d.pkfcrmrequestgooddetail, d.fkfcrmrequestgood, d.fkfgoods, d.amountorder1, d.amountorder2,
                     d.amountfinal1, d.amountfinal2, d.memo, g.goodname, g.goodcode
              from crmrequestgooddetail d
              left join salgoods g on g.pkfgood = d.fkfgoods
              where d.fkfcrmrequestgood = @id
              order by d.pkfcrmrequestgooddetail", new { id }, Transaction)).ToList();
        return header;
    }
}
