/*
 * Drives the activity kartable tree queries and the activity status, report and milestone
 * endpoints against a process seeded freshly for each test. SeedProcess builds two levels with
 * their statuses and actions plus four activities, and puts a random suffix in the contacts'
 * family names so their nodes and titles can be picked out of trees that may also hold other
 * tests' rows. The Get and Post helpers sign in a new client for every call and read every answer
 * as a JsonElement. Tests then find tree nodes by key and compare counts, titles and ids. Status
 * changes go through SaveStatus, whose returned token is the key that later queries report for
 * that history entry.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Tests;

/// <summary>The activity kartable (Features/ACTKartable) and the activity jobs (Features/Activity).</summary>
[Collection("api")]
public class KartableTests(ApiFactory api)
{
    /// <summary>
    /// Status ids used both as the levels' allowed statuses and as the activities' FkfStatus.
    /// Running is marked as a milestone on the fix level and Ended as finished.
    /// </summary>
    private const int Received = 1052, Running = 1054, Ended = 1062;

    /// <summary>
    /// Keeps the seeded rows whose keys the tests query or compare.
    /// </summary>
    private record Process(CRMContact Owner, CRMContact Executor, ACTProcessLevel Receive, ACTProcessLevel Fix,
        ACTProcessLevelAction Close, ACTProcessLevelAction Hold, ACTActivity Open, ACTActivity Assigned);

    /// <summary>
    /// A process of two levels (receive, then fix) with their statuses and actions, and four activities: two open
    /// ones entered by the signed-in user (contact 1), one finished, and one of somebody else's.
    /// </summary>
    private async Task<Process> SeedProcess()
    {
        // Six hex characters of a new Guid go into Family, so titles such as "Executor {tag}" are
        // unique to this seed.
        var tag = Guid.NewGuid().ToString("N")[..6];
        var owner = new CRMContact { Name = "Owner", Family = tag };
        var executor = new CRMContact { Name = "Executor", Family = tag };
        var process = new ACTProcess { ProcessTitle = "Support" };
        // The contacts and the process are saved first so their keys exist before the levels,
        // actions and activities that reference them are built.
        await api.Seed(owner, executor, process);
        var receive = new ACTProcessLevel { FkfProcess = process.PkfProcess, LevelCode = "L1", LevelTitle = "Receive", FldOrder = 1 };
        var fix = new ACTProcessLevel { FkfProcess = process.PkfProcess, LevelCode = "L2", LevelTitle = "Fix", FldOrder = 2, WebForm = "fix", WebNewPage = true };
        await api.Seed(receive, fix);
        // Close gets FldOrder 5 and Hold gets 3; the action list test expects Close to be listed
        // before Hold.
        var close = new ACTProcessLevelAction { FkfProcess = process.PkfProcess, FkfLevel = fix.PkfProcessLevel, FldOrder = 5, ActionTitle = "Close" };
        var hold = new ACTProcessLevelAction { FkfProcess = process.PkfProcess, FkfLevel = fix.PkfProcessLevel, FldOrder = 3, ActionTitle = "Hold" };
        // The open activity sits at the receive level with no executor. Its admin is 1, like the
        // assigned and ended ones.
        var open = Activity(process, receive, Received, owner.PkfContact, 1, null);
        var assigned = Activity(process, fix, Running, owner.PkfContact, 1, executor.PkfContact);
        // Besides the named rows, this call seeds the three level statuses, a finished activity,
        // and an activity with admin 0 whose executor key (executor + 1000) belongs to no seeded
        // contact.
        await api.Seed(close, hold, open, assigned,
            new ACTProcessLevelStatus { FkfProcessLevel = receive.PkfProcessLevel, FkfStatus = Received, StatusTitle = "Received" },
            new ACTProcessLevelStatus { FkfProcessLevel = fix.PkfProcessLevel, FkfStatus = Running, StatusTitle = "Running", IsMilestone = true },
            new ACTProcessLevelStatus { FkfProcessLevel = fix.PkfProcessLevel, FkfStatus = Ended, StatusTitle = "Ended", IsFinished = true },
            Activity(process, fix, Ended, owner.PkfContact, 1, executor.PkfContact),
            Activity(process, receive, Received, executor.PkfContact, 0, executor.PkfContact + 1000));
        return new Process(owner, executor, receive, fix, close, hold, open, assigned);
    }

    /// <summary>
    /// admin is stored as FkfAdmin; the tree tests expect activities with admin 1 to be counted and
    /// the one with admin 0 to be left out.
    /// </summary>
    private static ACTActivity Activity(ACTProcess process, ACTProcessLevel level, int status, int owner, int admin, int? executor)
        => new() { FkfProcess = process.PkfProcess, FkfProcessLevel = level.PkfProcessLevel, FkfStatus = status, FkfOwner = owner, FkfAdmin = admin, FkfExecutor = executor };

    private async Task<JsonElement> Get(string url)
        => await (await (await api.SignedInClient()).GetAsync(url)).Content.ReadFromJsonAsync<JsonElement>();

    private async Task<JsonElement> Post(string url, object body)
        => await (await (await api.SignedInClient()).PostAsJsonAsync(url, body)).Content.ReadFromJsonAsync<JsonElement>();

    /// <summary>
    /// Every save moves the activity from the receive level to the fix level through the Close
    /// action. Only the status and executor vary between calls. The memo "to fix" is checked later
    /// by the last-state test.
    /// </summary>
    private Task<JsonElement> SaveStatus(Process p, ACTActivity activity, int status, int? executor = null)
        => Post("api/Activity/ActivityStatus", new { actStatus = new
        {
            fkfActivity = activity.PkfActivity, fkfLevel = p.Receive.PkfProcessLevel, nextLevelID = p.Fix.PkfProcessLevel,
            fkfAction = p.Close.PkfLevelAction, fkfStatus = status, fkfEmployee = executor, memo = "to fix"
        } });

    /// <summary>
    /// Single throws when no node, or more than one node, has the key.
    /// </summary>
    private static JsonElement Node(JsonElement nodes, string key)
        => nodes.EnumerateArray().Single(n => n.GetProperty("key").GetString() == key);

    [Fact]
    public async Task GetKartableTreeByExecutorQuery_counts_the_users_open_activities_by_executor()
    {
        var p = await SeedProcess();

        var data = (await Get("api/ACTKartable/GetKartableTreeByExecutor")).GetProperty("data");

        Assert.Equal("ALL", data[0].GetProperty("key").GetString());
        // Executor nodes are keyed "Contact-{key}". Only the assigned activity counts toward this
        // one: the ended activity with the same executor is not counted, and neither is the
        // admin-0 activity.
        var executor = Node(data, $"Contact-{p.Executor.PkfContact}");
        Assert.Equal(1, executor.GetProperty("countActivities").GetInt32());
        // The title is the executor's full name followed by the count in parentheses.
        Assert.Equal($"Executor {p.Executor.Family}(1)", executor.GetProperty("title").GetString());
        // The open activity has no executor, so it falls under Contact-0. The check uses at least
        // 1 because other seeds can add to the same node.
        Assert.True(Node(data, "Contact-0").GetProperty("countActivities").GetInt32() >= 1);
        // The unseeded executor of the admin-0 activity must not appear anywhere in the tree.
        Assert.DoesNotContain(data.EnumerateArray(), n => n.GetProperty("pkf").GetInt32() == p.Executor.PkfContact + 1000);
    }

    [Fact]
    public async Task GetKartableTreeByOwnerQuery_counts_them_by_owner_process_and_level()
    {
        var p = await SeedProcess();

        var data = (await Get("api/ACTKartable/GetKartableTreeByOwner")).GetProperty("data");

        var owner = Node(data, $"{p.Owner.PkfContact}");
        // The owner counts 2, the open and assigned activities; the ended activity is left out.
        Assert.Equal(2, owner.GetProperty("countActivities").GetInt32());
        var process = owner.GetProperty("children")[0];
        Assert.Equal($"Support(2)", process.GetProperty("title").GetString());
        var levels = process.GetProperty("children").EnumerateArray().Select(l => l.GetProperty("title").GetString());
        // Level children come in level order, each with its own count.
        Assert.Equal(["Receive(1)", "Fix(1)"], levels);
        // The executor owns only the admin-0 activity, so it must not appear as an owner.
        Assert.DoesNotContain(data.EnumerateArray(), n => n.GetProperty("pkf").GetInt32() == p.Executor.PkfContact);
    }

    [Fact]
    public async Task GetActionsOfProcessLevelQuery_lists_the_levels_actions_and_action_1()
    {
        var p = await SeedProcess();

        var data = (await Get($"api/ACTKartable/GetActionsOfProcessLevel?fkfProcess={p.Fix.FkfProcess}&fkfLevel={p.Fix.PkfProcessLevel}")).GetProperty("data");

        var ids = data.EnumerateArray().Select(a => a.GetProperty("pkfLevelAction").GetInt32()).ToList();
        // Action key 1 is listed even though no seeded action has that key.
        Assert.Contains(1, ids);
        Assert.True(ids.IndexOf(p.Close.PkfLevelAction) < ids.IndexOf(p.Hold.PkfLevelAction));
    }

    [Fact]
    public async Task ActivityStatusQuery_records_the_status_and_moves_the_activity_on()
    {
        var p = await SeedProcess();

        // Moves the open activity to Running with the executor assigned.
        var saved = await SaveStatus(p, p.Open, Running, p.Executor.PkfContact);

        // The token is the new history key, returned as a string.
        Assert.True(int.Parse(saved.GetProperty("data").GetProperty("token").GetString()!) > 0);
        var tree = (await Get("api/ACTKartable/GetKartableTreeByExecutor")).GetProperty("data");
        // The executor's count goes from 1 to 2 because the open activity now has that executor.
        Assert.Equal(2, Node(tree, $"Contact-{p.Executor.PkfContact}").GetProperty("countActivities").GetInt32());
    }

    [Fact]
    public async Task ActivityStatusQuery_refuses_an_unknown_activity()
    {
        var p = await SeedProcess();

        // Only PkfActivity of the passed activity is read by SaveStatus, so int.MaxValue stands
        // for an activity that does not exist.
        var answer = await SaveStatus(p, new ACTActivity { PkfActivity = int.MaxValue }, Running);

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal("فعالیت یافت نشد", answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task GetLastStateOfActivityQuery_gives_the_latest_status_detail()
    {
        var p = await SeedProcess();
        // Of two saves, the later one wins, so the last state must be Running at the fix level
        // (SaveStatus's nextLevelID), with the executor set.
        await SaveStatus(p, p.Open, Received);
        await SaveStatus(p, p.Open, Running, p.Executor.PkfContact);

        var data = (await Get($"api/ACTKartable/GetLastStateOfActivity?pkfActivity={p.Open.PkfActivity}")).GetProperty("data");

        Assert.Equal("Running", data.GetProperty("statusTitle").GetString());
        Assert.Equal(p.Fix.PkfProcessLevel, data.GetProperty("pkfProcessLevel").GetInt32());
        // fullTitle joins the process title and the level title with " - ".
        Assert.Equal("Support - Fix", data.GetProperty("fullTitle").GetString());
        Assert.Equal($"Owner {p.Owner.Family}", data.GetProperty("contactFullName").GetString());
        Assert.Equal($"Executor {p.Executor.Family}", data.GetProperty("executorName").GetString());
        // webNewPage comes from the fix level's WebNewPage flag.
        Assert.True(data.GetProperty("webNewPage").GetBoolean());
        Assert.Equal("to fix", data.GetProperty("memo").GetString());
    }

    [Fact]
    public async Task GetLastStateOfActivityQuery_says_when_the_activity_has_no_status()
    {
        var p = await SeedProcess();

        // The assigned activity was seeded directly, so it has no saved status and the query must
        // fail.
        var answer = await Get($"api/ACTKartable/GetLastStateOfActivity?pkfActivity={p.Assigned.PkfActivity}");

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal("وضعیت فعالیت یافت نشد", answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task GetAllLevelsAndStatesOfActivityQuery_lists_each_level_with_the_statuses_taken_there()
    {
        var p = await SeedProcess();
        var saved = await SaveStatus(p, p.Open, Running, p.Executor.PkfContact);

        var data = (await Get($"api/ACTKartable/GetAllLevelsAndStatesOfActivity?pkfActivity={p.Open.PkfActivity}")).GetProperty("data");

        // Both levels are listed, receive first. Its history key of 0 shows no status was taken at
        // that level.
        Assert.Equal(2, data.GetArrayLength());
        Assert.Equal(p.Receive.PkfProcessLevel, data[0].GetProperty("pkfProcessLevel").GetInt32());
        Assert.Equal(0, data[0].GetProperty("pkfActStatusHistory").GetInt32());
        // The fix level entry carries the history key returned by the save, the Running status and
        // the Close action's title as funCaption.
        Assert.Equal(saved.GetProperty("data").GetProperty("token").GetString(), data[1].GetProperty("pkfActStatusHistory").GetInt32().ToString());
        Assert.Equal(Running, data[1].GetProperty("fkfStatus").GetInt32());
        Assert.Equal("Close", data[1].GetProperty("funCaption").GetString());
    }

    [Fact]
    public async Task ActivityReportQuery_saves_a_report_on_the_activity()
    {
        var p = await SeedProcess();

        var saved = await Post("api/Activity/ActivityReport", new { actReport = new { fkfActivity = p.Open.PkfActivity, memo = "called the customer", dateFrom = "1403/05/01" } });
        var unknown = await Post("api/Activity/ActivityReport", new { actReport = new { fkfActivity = int.MaxValue, memo = "x" } });

        // The token of a saved report is its new key as a string.
        var id = int.Parse(saved.GetProperty("data").GetProperty("token").GetString()!);
        Assert.Equal("فعالیت یافت نشد", unknown.GetProperty("messages").GetString());

        // Sending pkfActReport updates that report instead of adding one, so the token repeats and
        // only the new memo remains on the activity.
        var again = await Post("api/Activity/ActivityReport", new { actReport = new { pkfActReport = id, fkfActivity = p.Open.PkfActivity, memo = "called again" } });
        Assert.Equal(id.ToString(), again.GetProperty("data").GetProperty("token").GetString());
        Assert.Equal(["called again"], await api.Read(db => db.Set<ACTActReport>().Where(r => r.FkfActivity == p.Open.PkfActivity).Select(r => r.Memo).ToListAsync()));
    }

    [Fact]
    public async Task ActivityReportQuery_needs_the_report_text()
    {
        var p = await SeedProcess();

        var answer = await (await api.SignedInClient()).PostAsJsonAsync("api/Activity/ActivityReport", new { actReport = new { fkfActivity = p.Open.PkfActivity, memo = "" } });

        // An empty memo is refused with HTTP status 400, not with a failed result inside a normal
        // answer.
        Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
    }

    [Fact]
    public async Task CheckMilestoneQuery_tells_whether_the_levels_status_is_a_milestone()
    {
        var p = await SeedProcess();

        // The query fields are bound under the Model prefix. Running on the fix level is a
        // milestone, Received on the receive level is not, and Running is not a status of the
        // receive level, so that request fails.
        var running = await Get($"api/Activity/CheckMilestone?Model.fkfLevel={p.Fix.PkfProcessLevel}&Model.fkfStatus={Running}");
        var received = await Get($"api/Activity/CheckMilestone?Model.fkfLevel={p.Receive.PkfProcessLevel}&Model.fkfStatus={Received}");
        var unknown = await Get($"api/Activity/CheckMilestone?Model.fkfLevel={p.Receive.PkfProcessLevel}&Model.fkfStatus={Running}");

        Assert.True(running.GetProperty("data").GetBoolean());
        Assert.False(received.GetProperty("data").GetBoolean());
        Assert.False(unknown.GetProperty("succeeded").GetBoolean());
    }
}
