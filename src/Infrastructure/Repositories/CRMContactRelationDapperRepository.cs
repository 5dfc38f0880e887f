/*
 * Reads contact relations through one shared select that joins each relation to its type, its job
 * and both contacts' names. Each public method appends its own where-fragment to that select.
 * QueryAsync then adds a fixed ordering by relation id and runs the text through GetListAsync.
 * Afterwards it fills the creator and editor names in memory from the user directory, row by row.
 */
using System.Data;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CRMContactRelations.Queries;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// Relations with the titles of their type and job and the names of their contacts; the creator and
/// editor names come from the user directory.
/// </summary>
public class CRMContactRelationDapperRepository(CrmDbContext context, UserDirectory.UserDirectory users)
    : DapperRepository<GetCRMContactRelationByIdQueryDto>(context), ICRMContactRelationDapperRepository
{
    /// <summary>
    /// Left joins keep a relation whose type, job or contacts are missing, with nulls in those
    /// columns. concat_ws skips null name parts, so name null and family "X" gives "X". nullif
    /// turns a contact with neither part into null instead of "".
    /// </summary>
    private const string Select = """
        select r.pkfcrmcontactrelation, r.fkfcontactparent, r.fkfcontactchild, r.fkfcrmcontactrelationtype,
               r.fkfcrmcontactjob, r.activefromdateshamsi, r.activetodateshamsi, r.memo,
               t.title as relationtypetitle, j.title as contactjobtitle,
               nullif(concat_ws(' ', p.name, p.family), '') as parentname,
               nullif(concat_ws(' ', c.name, c.family), '') as childname,
               r.createduserid, r.editeduserid
        from crmcontactrelation r
        left join crmcontactrelationtype t on t.pkfcrmcontactrelationtype = r.fkfcrmcontactrelationtype
        left join crmcontactjob j on j.pkfcrmcontactjob = r.fkfcrmcontactjob
        left join crmcontact p on p.pkfcontact = r.fkfcontactparent
        left join crmcontact c on c.pkfcontact = r.fkfcontactchild
        """;

    /// <summary>
    /// FirstOrDefault gives null when no relation has the id.
    /// </summary>
    public async Task<GetCRMContactRelationByIdQueryDto> GetCRMContactRelationByIdAsync(int id)
        => (await QueryAsync(" where r.pkfcrmcontactrelation = @id", new { id })).FirstOrDefault();

    /// <summary>
    /// A relation matches whether the contact is its parent or its child, so it can appear here for
    /// either side.
    /// </summary>
    public async Task<List<GetCRMContactRelationByIdQueryDto>> GetCRMContactRelationByPkfContactAsync(int pkfContact)
        => (await QueryAsync(" where r.fkfcontactparent = @pkfContact or r.fkfcontactchild = @pkfContact", new { pkfContact }))
            .Cast<GetCRMContactRelationByIdQueryDto>().ToList();

    /// <summary>
    /// The empty fragment selects every relation, still ordered by id.
    /// </summary>
    public async Task<List<GetCRMContactRelationQueryDto>> GetCRMContactRelationAsync()
        => (await QueryAsync("", null)).Cast<GetCRMContactRelationQueryDto>().ToList();

    /// <summary>
    /// The fragment must begin with a space, because Select ends with no trailing whitespace after
    /// its last join.
    /// </summary>
    private async Task<List<Row>> QueryAsync(string where, object? param)
    {
        // DynamicParameters built from the anonymous object, or from null, supply the @
        // parameters. CommandType.Text makes GetListAsync translate the statement with ToPostgres
        // instead of building a procedure call.
        var rows = await GetListAsync<Row>(new DynamicParameters(param), Select + where + " order by r.pkfcrmcontactrelation",
            commandType: CommandType.Text);
        foreach (var row in rows)
        {
            // A creator id that the directory does not find leaves CreatorName null.
            row.CreatorName = users.Find(row.CreatedUserId)?.UserName;
            // A relation with no editor id keeps EditorName null without a lookup.
            row.EditorName = row.EditedUserId is int editor ? users.Find(editor)?.UserName : null;
        }
        return rows;
    }

    /// <summary>
    /// Row adds the createduserid and editeduserid columns, so Dapper can map them for the name
    /// lookups.
    /// </summary>
    private class Row : GetCRMContactRelationQueryDto
    {
        public int CreatedUserId { get; set; }
        public int? EditedUserId { get; set; }
    }
}
