/*
 * Reads activity data with hand-written PostgreSQL through Dapper. The abstract base holds a
 * shared from-and-join fragment, a filter fragment, and a QueryAsync that binds @contact from the
 * signed-in user's claim. The two tree repositories splice those fragments into grouped count
 * queries. The level-status repository takes an activity key instead of the user.
 */
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Infrastructure.Persistence;
using CrmWebApi.Infrastructure.Services.Users;
using Dapper;

namespace CrmWebApi.Infrastructure.Repositories;

/// <summary>
/// The signed-in user's activity kartable: the activities whose present status is not a finished one and whose
/// owner, admin or executor is the user's contact.
/// </summary>
public abstract class ActivityKartableRepository<T>(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : DapperRepository<T>(context)
{
    /// <summary>
    /// The left join keeps an activity whose level-and-status pair has no status row; s is then
    /// null for it.
    /// </summary>
    protected const string OpenActivities = """
        from actactivity a
        left join actprocesslevelstatus s on s.fkfprocesslevel = a.fkfprocesslevel and s.fkfstatus = a.fkfstatus
        """;

    /// <summary>
    /// coalesce lets a missing status row or a null isfinished count as unfinished.
    /// </summary>
    protected const string OfTheUser = "where not coalesce(s.isfinished, false) and @contact in (a.fkfowner, a.fkfadmin, a.fkfexecutor)";

    protected async Task<List<T>> QueryAsync(string sql)
    {
        // The contact id claim is read from the current request's user; with no HTTP context, the
        // claim is null.
        var claim = httpContextAccessor.HttpContext?.User.FindFirst(UserLoginService.ContactIdClaim)?.Value;
        var connection = await OpenConnectionAsync();
        // A missing or non-numeric claim binds 0, which matches only activities holding 0 as
        // owner, admin or executor. The query runs within the base's Transaction.
        return (await connection.QueryAsync<T>(sql, new { contact = int.TryParse(claim, out var id) ? id : 0 }, Transaction)).ToList();
    }
}

/// <summary>The kartable's activities counted by executor (a contact; 0 where none is set).</summary>
public class KartableTreeListByExecutorDapperRepository(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : ActivityKartableRepository<GetKartableTreeListByExecutorDto>(context, httpContextAccessor), IKartableTreeListByExecutorDapperRepository
{
    /// <summary>
    /// Activities with no executor group under 0. concat_ws skips null parts and trim drops stray
    /// spaces, so name A with no family gives A. order by 3 sorts by the title column.
    /// </summary>
    public Task<List<GetKartableTreeListByExecutorDto>> GetKartableTreeListByExecutorDapperRepository()
        => QueryAsync($"""
            select coalesce(a.fkfexecutor, 0) as pkf, null::int as fkfparent, trim(concat_ws(' ', e.name, e.family)) as title,
                   'Contact' as type, count(*)::int as countactivities
            {OpenActivities}
            left join crmcontact e on e.pkfcontact = a.fkfexecutor
            {OfTheUser}
            group by a.fkfexecutor, e.name, e.family
            order by 3
            """);
}

/// <summary>The kartable's activities counted by owner, process and the level they stand at.</summary>
public class KartableTreeListByOwnerDapperRepository(CrmDbContext context, IHttpContextAccessor httpContextAccessor)
    : ActivityKartableRepository<GetKartableTreeListDto>(context, httpContextAccessor), IKartableTreeListByOwnerDapperRepository
{
    /// <summary>
    /// l.fldorder is grouped too so that it can order the levels within each owner's process. A
    /// missing process or level leaves its title null.
    /// </summary>
    public Task<List<GetKartableTreeListDto>> GetKartableTreeListByOwnerDapperRepository()
        => QueryAsync($"""
            select a.fkfowner, trim(concat_ws(' ', o.name, o.family)) as owner, a.fkfprocess, p.processtitle,
                   a.fkfprocesslevel as fkflevel, l.leveltitle, count(*)::int as countacitvities
            {OpenActivities}
            left join crmcontact o on o.pkfcontact = a.fkfowner
            left join actprocess p on p.pkfprocess = a.fkfprocess
            left join actprocesslevel l on l.pkfprocesslevel = a.fkfprocesslevel
            {OfTheUser}
            group by a.fkfowner, o.name, o.family, a.fkfprocess, p.processtitle, a.fkfprocesslevel, l.leveltitle, l.fldorder
            order by a.fkfowner, a.fkfprocess, l.fldorder
            """);
}

/// <summary>
/// Every level of an activity's process in order, once for each status the activity took there (or once with
/// zeros where it took none), with the action that set the status as FunCaption.
/// </summary>
public class ActivityLevelStatusDapperRepository(CrmDbContext context)
    : DapperRepository<ActivityLevelStatusDto>(context), IActivityLevelStatusDapperRepository
{
    /// <summary>
    /// The inner join on the process supplies the levels, and the status left join reads isfinished
    /// for each history entry's status at that level.
    /// </summary>
    public async Task<List<ActivityLevelStatusDto>> GetAllLevelsAndStatesOfActivity(int pkfActivity)
    {
        var connection = await OpenConnectionAsync();
        // isfinished is cast to 1 or 0. Rows sort by the level's fldorder and, within a level, by
        // history key.
        return (await connection.QueryAsync<ActivityLevelStatusDto>("""
            select l.pkfprocesslevel, coalesce(h.pkfactstatushistory, 0) as pkfactstatushistory, coalesce(h.fkfstatus, 0) as fkfstatus,
                   coalesce(s.isfinished, false)::int as isfinished, concat_ws(' - ', p.processtitle, l.leveltitle) as fulltitle,
                   coalesce(l.levelcode, '') as levelcode, coalesce(h.flddatetime, '') as flddatetime,
                   coalesce(la.actiontitle, '') as funcaption
            from actactivity a
            join actprocesslevel l on l.fkfprocess = a.fkfprocess
            left join actprocess p on p.pkfprocess = a.fkfprocess
            left join actactstatushistory h on h.fkfactivity = a.pkfactivity and h.fkflevel = l.pkfprocesslevel
            left join actprocesslevelstatus s on s.fkfprocesslevel = l.pkfprocesslevel and s.fkfstatus = h.fkfstatus
            left join actprocesslevelaction la on la.pkflevelaction = h.fkfaction
            where a.pkfactivity = @pkfActivity
            order by l.fldorder, h.pkfactstatushistory
            """, new { pkfActivity }, Transaction)).ToList();
    }
}
