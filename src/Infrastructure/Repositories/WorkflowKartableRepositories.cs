/*
 * Reads workflow instances for the kartable screens with raw SQL over Dapper. The abstract base
 * holds two SQL fragments, LastActivity and OfTheUser, which the derived queries splice into their
 * text in that order. Its QueryAsync binds the signed-in contact as @contact and feeds the
 * executor and owner trees. The history and single-instance reads open their own connection, take
 * an explicit id, and fill the Persian date texts in C#.
 */
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Dtos.WorkflowInstance;
using CrmWebApi.Domain.Extensions;
using CrmWebApi.Infrastructure.Persistence;
using CrmWebApi.Infrastructure.Services.Users;
using Dapper;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// The signed-in user's workflow kartable: the running workflow instances whose owner (CorrelationId), admin
/// (StartedById) or executor is the user's contact. An instance's last activity is its activity instance with
/// the highest id; its executor is the contact who executed or took that activity (none while it waits).
/// </summary>
public abstract class WorkflowKartableRepository<T>(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : DapperRepository<T>(context)
{
    /// <summary>
    /// The fragment expects the instance to be aliased as w and adds the aliases l and ad. The
    /// lateral subquery runs once for each instance and keeps the single row with the highest id.
    /// Because it is a left join on true, an instance with no activity yet is kept, with l and ad
    /// null. It is public so that the single-instance read can reuse it.
    /// </summary>
    public const string LastActivity = """
        left join lateral (select a.activitydefinitionid, coalesce(a.executedbyid, a.startedbyid) as executor
                           from activityinstance a where a.workflowinstanceid = w.id order by a.id desc limit 1) l on true
        left join activitydefinition ad on ad.id = l.activitydefinitionid
        """;

    /// <summary>
    /// This fragment refers to l, so it must come after LastActivity. The contact is compared as
    /// text with all three columns. A null executor fails only its own comparison, so an owner or
    /// admin still matches.
    /// </summary>
    protected const string OfTheUser = "where w.status = 1 and @contact in (w.correlationid, w.startedbyid, l.executor)";

    protected async Task<List<T>> QueryAsync(string sql)
    {
        // With no HttpContext or no contact claim, the text "0" is bound. Then only instances
        // holding "0" as owner, admin or executor come back.
        var contact = httpContextAccessor.HttpContext?.User.FindFirst(UserLoginService.ContactIdClaim)?.Value ?? "0";
        var connection = await OpenConnectionAsync();
        return (await connection.QueryAsync<T>(sql, new { contact }, Transaction)).ToList();
    }
}

/// <summary>The kartable's instances counted by executor (a contact; 0 where the last activity has none).</summary>
public class RVNKartableTreeListByExecutorDapperRepository(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : WorkflowKartableRepository<RVNGetKartableTreeListByExecutorDto>(context, httpContextAccessor), IRVNKartableTreeListByExecutorDapperRepository
{
    /// <summary>
    /// There is one row per executor. Instances with no executor group under null and come out with
    /// pkf 0 and, since concat_ws skips nulls, an empty title. fkfparent is always null, so the
    /// rows form one flat level, ordered by title (column 3).
    /// </summary>
    public Task<List<RVNGetKartableTreeListByExecutorDto>> GetRVNKartableTreeListByExecutorDapperRepository()
        => QueryAsync($"""
            select coalesce(l.executor::int, 0) as pkf, null::int as fkfparent, concat_ws(' ', e.name, e.family) as title,
                   'Contact' as type, count(*)::int as countworkflowinstances
            from workflowinstance w
            {LastActivity}
            left join crmcontact e on e.pkfcontact::text = l.executor
            {OfTheUser}
            group by l.executor, e.name, e.family
            order by 3
            """);
}

/// <summary>The kartable's instances counted by owner, workflow definition and the activity they stand at.</summary>
public class RvnKartableTreeListByOwnerDapperRepository(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : WorkflowKartableRepository<RvnGetKartableTreeListDto>(context, httpContextAccessor), IRvnKartableTreeListByOwnerDapperRepository
{
    /// <summary>
    /// The inner join drops instances whose definition row is missing. An owner stored as '0' gives
    /// a null fkfowner, and an owner with no crmcontact row gives a null owner name.
    /// ad.sequencenumber is grouped so that each definition's rows can be ordered by activity step.
    /// </summary>
    public Task<List<RvnGetKartableTreeListDto>> GetRvnKartableTreeListByOwnerDapperRepository()
        => QueryAsync($"""
            select nullif(w.correlationid, '0')::int as fkfowner, nullif(concat_ws(' ', o.name, o.family), '') as owner,
                   w.workflowdefinitionid, d.name as workflowdefinitionname, ad.code as lastactivitycode,
                   ad.name as lastactivityname, count(*)::int as countworkflowinstances
            from workflowinstance w
            join workflowdefinition d on d.id = w.workflowdefinitionid
            {LastActivity}
            left join crmcontact o on o.pkfcontact::text = w.correlationid
            {OfTheUser}
            group by w.correlationid, o.name, o.family, w.workflowdefinitionid, d.name, ad.code, ad.name, ad.sequencenumber
            order by 2, 3, ad.sequencenumber
            """);
}

/// <summary>
/// The activities an instance reached, in order, with who started each; the Fa texts are Persian date and time.
/// </summary>
public class RVNKartableWorkflowInstanceHistoryDapperRepository(CrmDbContext context)
    : DapperRepository<ActivityHistoryDto>(context), IRVNKartableWorkflowInstanceHistoryDapperRepository
{
    /// <summary>
    /// There is no user filter here: any instance id reads all of that instance's activity
    /// instances, in ascending id order. The left joins keep activities whose definition or
    /// starting contact is missing, with those names null. An unknown id gives an empty list.
    /// </summary>
    public async Task<List<ActivityHistoryDto>> GetRVNKartableWorkflowInstanceHistoryDapperRepository(int workflowInstanceId)
    {
        var connection = await OpenConnectionAsync();
        var rows = (await connection.QueryAsync<ActivityHistoryDto>("""
            select ad.name as activityname, a.createdat, a.completedat, a.startedbyid::int as startedby, c.name, c.family
            from activityinstance a
            left join activitydefinition ad on ad.id = a.activitydefinitionid
            left join crmcontact c on c.pkfcontact::text = a.startedbyid
            where a.workflowinstanceid = @workflowInstanceId
            order by a.id
            """, new { workflowInstanceId }, Transaction)).ToList();
        foreach (var row in rows)
        {
            // The Persian texts are computed in C#. An activity that is not completed keeps
            // CompletedAtFa null.
            row.CreatedAtFa = row.CreatedAt.ToPersianDateTime();
            row.CompletedAtFa = row.CompletedAt?.ToPersianDateTime();
        }
        return rows;
    }
}

/// <summary>
/// One instance with the names of its definition, admin (who started it), executor, owner and current (last)
/// activity; null when there is none.
/// </summary>
public class WorkflowInstanceDapperRepository(CrmDbContext context)
    : DapperRepository<WorkflowInstanceDto>(context), IWorkflowInstanceDapperRepository
{
    /// <summary>
    /// The constant is read through WorkflowKartableRepository&lt;object&gt; because a member of a
    /// generic type needs a type argument, and any argument yields the same text. The definition
    /// join is a left join, so an instance with no definition still comes back.
    /// </summary>
    public async Task<WorkflowInstanceDto> GetWorkflowInstanceDtoById(int id)
    {
        var connection = await OpenConnectionAsync();
        var row = await connection.QueryFirstOrDefaultAsync<WorkflowInstanceDto>($"""
            select w.id, w.workflowdefinitionid, d.name as workflowdefinitiontitle, w.title,
                   nullif(concat_ws(' ', s.name, s.family), '') as createdbytitle,
                   nullif(concat_ws(' ', e.name, e.family), '') as executertitle,
                   nullif(concat_ws(' ', o.name, o.family), '') as correlationtitle,
                   ad.name as currentactivitytitle, w.createdat, w.completedat
            from workflowinstance w
            left join workflowdefinition d on d.id = w.workflowdefinitionid
            {WorkflowKartableRepository<object>.LastActivity}
            left join crmcontact s on s.pkfcontact::text = w.startedbyid
            left join crmcontact e on e.pkfcontact::text = l.executor
            left join crmcontact o on o.pkfcontact::text = w.correlationid
            where w.id = @id
            """, new { id }, Transaction);
        // QueryFirstOrDefaultAsync gives null when no instance has the id, so the date texts are
        // set only on a found row.
        if (row != null)
        {
            row.CreatedAtFa = row.CreatedAt.ToPersianDateTime();
            row.CompletedAtFa = row.CompletedAt?.ToPersianDateTime();
        }
        return row;
    }
}
