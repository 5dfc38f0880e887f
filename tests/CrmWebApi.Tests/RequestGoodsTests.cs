/*
 * Exercises the goods-request endpoints through a signed-in client and checks their effects by
 * reading the database directly with Stored and api.Read. Most tests begin with CreateRequest. It
 * seeds a buyer treater with one active contact, a project, a store and three goods, then posts a
 * three-line request under workflow definition 1. It asserts success and returns the client, the
 * seeded keys and the new request key. Later calls set final amounts on that request, update,
 * cancel or query it. The asserts cover stored fields, status values (1 on creation, 2 after a
 * one-row final amount, 3 after cancelling), workflow activities and workflow variables.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using General.Entity;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Domain.Entities;
using RavandEngine.Domain.Enums;

namespace CrmWebApi.Tests;

[Collection("api")]
public class RequestGoodsTests(ApiFactory api)
{
    /// <summary>
    /// The workflow definition key sent with each new request and expected back on the started
    /// instance.
    /// </summary>
    private const int GoodsRequestWorkflow = 1;

    /// <summary>
    /// Keys of the seeded records. Project is also a Treater row, and TreaterContact is the contact
    /// expected as the workflow's correlation id.
    /// </summary>
    private record Parties(int Treater, int Project, int Store, int[] Goods, int TreaterContact);

    /// <summary>A treater with its one active contact, a project, a store and three goods of 1403.</summary>
    private async Task<Parties> SeedParties()
    {
        // Every seeded record carries accounting year 1403, the year the created requests are
        // stored under.
        var treater = new Treater { fullName = "خریدار", treaterCode = "T1", accYear = 1403 };
        var project = new Treater { fullName = "پروژه", treaterCode = "P1", accYear = 1403 };
        var store = new SalStore { StoreName = "انبار", StoreCode = "S1", AccYear = 1403 };
        var goods = Enumerable.Range(1, 3).Select(i => new SalGoods { GoodName = "کالا" + i, GoodCode = "G" + i, AccYear = 1403 }).ToArray();
        await api.Seed([treater, project, store, .. goods]);
        // Built only after the first seed call, so treater.pkfTreater already holds its generated
        // key. IsActive is true, and the creation test expects this contact's key as the
        // workflow's correlation id.
        var contact = new CRMContact { Name = "علی", Family = "رضایی", IsActive = true, FkfTreater = treater.pkfTreater };
        await api.Seed(contact);
        return new Parties(treater.pkfTreater, project.pkfTreater, store.PkfStore, goods.Select(g => g.PkfGood).ToArray(), contact.PkfContact);
    }

    /// <summary>
    /// workflow is nullable so a caller can leave it out. The lines carry unit-1 quantities 10 and
    /// 5, and a unit-2 quantity of 3 with unit 1 at 0, so each line has some quantity. The second
    /// line omits amountOrder2 entirely.
    /// </summary>
    private static object NewRequest(Parties p, int? workflow = GoodsRequestWorkflow) => new
    {
        workflowDefinitionId = workflow, requestedDate = "1403/05/10", fkfProject = p.Project, fkfStore = p.Store,
        fkfTreater = p.Treater, description = "درخواست",
        details = new object[]
        {
            new { fkfGoods = p.Goods[0], amountOrder1 = 10, amountOrder2 = 0, memo = "a" },
            new { fkfGoods = p.Goods[1], amountOrder1 = 5 },
            new { fkfGoods = p.Goods[2], amountOrder1 = 0, amountOrder2 = 3 }
        }
    };

    /// <summary>
    /// Fails the test at once if creation does not succeed, so later asserts never run against a
    /// missing request.
    /// </summary>
    private async Task<(HttpClient client, Parties parties, int id)> CreateRequest()
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties();
        var body = await Send(client, HttpMethod.Post, "api/CrmRequestGoods/CreateCrmRequestGood", NewRequest(parties));
        Assert.True(body.GetProperty("succeeded").GetBoolean());
        return (client, parties, body.GetProperty("data").GetInt32());
    }

    /// <summary>
    /// Content stays null when there is no body. The answer is parsed as JSON whatever its status
    /// code, so callers read success from the envelope.
    /// </summary>
    private static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object? body = null)
    {
        var answer = await client.SendAsync(new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) });
        return await answer.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// Includes the lines so their counts and amounts can be checked. FirstAsync throws if the key
    /// does not exist.
    /// </summary>
    private Task<CrmRequestGood> Stored(int id)
        => api.Read(db => db.Set<CrmRequestGood>().Include(r => r.CrmRequestGoodDetails).FirstAsync(r => r.PkfCrmRequestGood == id));

    /// <summary>
    /// Flattens the envelope's errorList into strings for Contains and length checks.
    /// </summary>
    private static string[] Errors(JsonElement body) => body.GetProperty("errorList").EnumerateArray().Select(e => e.GetString()!).ToArray();

    [Fact]
    public async Task CreateCrmRequestGoodCommand_saves_the_request_and_moves_its_workflow_past_the_first_activity()
    {
        var (_, parties, id) = await CreateRequest();

        var request = await Stored(id);
        // A fresh request is stored under year 1403 with status 1 and all three lines.
        Assert.Equal((1403, 1, parties.Treater, 3), (request.AccYear, request.FkfStatus, request.FkfTreater, request.CrmRequestGoodDetails.Count));
        // The posted text date is read as a Solar Hijri date, and its Gregorian equivalent is
        // stored in RequestedDateM.
        Assert.Equal(new DateOnly(2024, 7, 31), request.RequestedDateM);
        var instance = await api.Read(db => db.Set<WorkflowInstance>().Include(w => w.ActivityInstances).Include(w => w.Variables)
            .FirstAsync(w => w.Id == request.FkfWorkFlowInstance));
        // The correlation id is the treater's active contact key as text. The instance is started
        // by "1", the same id later stored as the request's editor.
        Assert.Equal((GoodsRequestWorkflow, parties.TreaterContact.ToString(), "1"), (instance.WorkflowDefinitionId, instance.CorrelationId, instance.StartedById));
        var activities = instance.ActivityInstances.OrderBy(a => a.SequenceNumber).ToList();
        // Creation completes the first activity as user 1 and leaves the second Ready with no
        // executor, so the request waits at step two.
        Assert.Equal([(1, ActivityInstanceStatus.Completed, "1"), (2, ActivityInstanceStatus.Ready, null)],
            activities.Select(a => (a.SequenceNumber, a.Status, a.ExecutedById)));
        // The request key is kept on the workflow as a text variable.
        Assert.Contains(instance.Variables, v => v.Name == "PkfCrmRequestGood" && v.Value == id.ToString());
    }

    [Fact]
    public async Task CreateCrmRequestGoodCommand_serials_per_year_and_rejects_a_request_without_workflow_treater_or_quantities()
    {
        var (client, parties, first) = await CreateRequest();
        // A second request in the same year gets the next serial.
        var second = (await Send(client, HttpMethod.Post, "api/CrmRequestGoods/CreateCrmRequestGood", NewRequest(parties))).GetProperty("data").GetInt32();
        Assert.Equal((await Stored(first)).Serial + 1, (await Stored(second)).Serial);

        // This body omits workflowDefinitionId and the date, names treater 0, and has one line
        // whose two quantities are both 0.
        var body = await Send(client, HttpMethod.Post, "api/CrmRequestGoods/CreateCrmRequestGood", new
        {
            fkfProject = parties.Project, fkfStore = parties.Store, fkfTreater = 0,
            details = new[] { new { fkfGoods = parties.Goods[0], amountOrder1 = 0, amountOrder2 = 0 } }
        });
        Assert.False(body.GetProperty("succeeded").GetBoolean());
        // Exactly three errors come back. Only the one naming WorkflowDefinitionId is checked by
        // its text.
        Assert.Equal(3, Errors(body).Length);
        Assert.Contains(Errors(body), e => e.Contains("WorkflowDefinitionId"));
    }

    [Fact]
    public async Task CrmRequestGoodByIdQuery_returns_the_header_and_lines_with_names_and_final_amounts()
    {
        var (client, _, id) = await CreateRequest();

        // The by-id query is a GET with the key in the query string. Its answer joins in the
        // treater, project and store names and the status text of status 1.
        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CrmRequestGoodByIds/CrmRequestGoodById?PkfCrmRequestGood={id}")).GetProperty("data");
        Assert.Equal(("خریدار", "پروژه", "انبار", "جاری(پیش نویس)"), (data.GetProperty("treaterName").GetString(),
            data.GetProperty("projectName").GetString(), data.GetProperty("storeName").GetString(), data.GetProperty("status").GetString()));
        var lines = data.GetProperty("crmRequestGoodDetailQueryDtos").EnumerateArray().ToList();
        // Lines come back in the order they were posted.
        Assert.Equal(["کالا1", "کالا2", "کالا3"], lines.Select(l => l.GetProperty("goodName").GetString()));
        // A line without a final amount shows its ordered one.
        Assert.Equal([10m, 5m, 0m], lines.Select(l => l.GetProperty("amountFinal1").GetDecimal()));

        // Key 0 gives an unsuccessful envelope rather than an exception.
        var zero = await client.GetFromJsonAsync<JsonElement>("api/CrmRequestGoodByIds/CrmRequestGoodById?PkfCrmRequestGood=0");
        Assert.False(zero.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task SetAmountFinalCommand_stores_the_amounts_and_the_IsFinalAmountSet_variable()
    {
        var (client, _, id) = await CreateRequest();
        // Ordered by key so that lines[0] and lines[1] name the same rows across reads.
        var lines = (await Stored(id)).CrmRequestGoodDetails.OrderBy(d => d.PkfCrmRequestGoodDetail).ToList();

        // Only the first line is sent, so the other lines keep null final amounts.
        var body = await Send(client, HttpMethod.Put, "api/CrmRequestGoodDetails/SetAmountFinal", new
        {
            pkfCrmRequestGood = id,
            details = new[] { new { pkfCrmRequestGoodDetail = lines[0].PkfCrmRequestGoodDetail, amountFinal1 = 8, amountFinal2 = 1 } }
        });
        Assert.True(body.GetProperty("data").GetBoolean());
        var request = await Stored(id);
        Assert.Equal((8m, 1m), (request.CrmRequestGoodDetails.First(d => d.PkfCrmRequestGoodDetail == lines[0].PkfCrmRequestGoodDetail).amountFinal1,
            request.CrmRequestGoodDetails.First(d => d.PkfCrmRequestGoodDetail == lines[0].PkfCrmRequestGoodDetail).amountFinal2));
        // Setting final amounts records user 1 as editor and leaves the status at 1, unlike the
        // one-row command.
        Assert.Equal((1, 1), (request.FkfContactEditor, request.FkfStatus));
        // SingleAsync also shows that exactly one IsFinalAmountSet variable exists on the
        // instance, and that it holds "true".
        Assert.Equal("true", await api.Read(db => db.Set<WorkflowVariable>()
            .Where(v => v.WorkflowInstanceId == request.FkfWorkFlowInstance && v.Name == "IsFinalAmountSet").Select(v => v.Value).SingleAsync()));

        // A line of another request is not found, and nothing is stored.
        var other = await Send(client, HttpMethod.Put, "api/CrmRequestGoodDetails/SetAmountFinal", new
        {
            pkfCrmRequestGood = id + 100000,
            details = new[] { new { pkfCrmRequestGoodDetail = lines[1].PkfCrmRequestGoodDetail, amountFinal1 = 2, amountFinal2 = 0 } }
        });
        // A request key far beyond the created one, paired with a real line of this request, makes
        // the call fail.
        Assert.False(other.GetProperty("succeeded").GetBoolean());
        var negative = await Send(client, HttpMethod.Put, "api/CrmRequestGoodDetails/SetAmountFinal", new
        {
            pkfCrmRequestGood = id,
            details = new[] { new { pkfCrmRequestGoodDetail = lines[1].PkfCrmRequestGoodDetail, amountFinal1 = -2, amountFinal2 = 0 } }
        });
        // A negative final amount is refused.
        Assert.False(negative.GetProperty("succeeded").GetBoolean());
        Assert.Null((await Stored(id)).CrmRequestGoodDetails.First(d => d.PkfCrmRequestGoodDetail == lines[1].PkfCrmRequestGoodDetail).amountFinal1);
    }

    [Fact]
    public async Task SetAmountFinalOneRowCommand_stores_one_line_and_confirms_the_request()
    {
        var (client, _, id) = await CreateRequest();
        // The line with the smallest key.
        var line = (await Stored(id)).CrmRequestGoodDetails.Min(d => d.PkfCrmRequestGoodDetail);

        var body = await Send(client, HttpMethod.Put, "api/CrmRequestGoodDetails/SetAmountFinalOneRow",
            new { pkfCrmRequestGoodDetail = line, amountFinal1 = 3, amountFinal2 = 0 });
        Assert.True(body.GetProperty("data").GetBoolean());
        var request = await Stored(id);
        // Unlike SetAmountFinal, the one-row command moves the request to status 2.
        Assert.Equal((3m, 2), (request.CrmRequestGoodDetails.First(d => d.PkfCrmRequestGoodDetail == line).amountFinal1, request.FkfStatus));
        Assert.True(await api.Read(db => db.Set<WorkflowVariable>().AnyAsync(v => v.WorkflowInstanceId == request.FkfWorkFlowInstance && v.Name == "IsFinalAmountSet")));

        // Line key 0 is not found and the call fails. amountFinal2 is left out of this body.
        var missing = await Send(client, HttpMethod.Put, "api/CrmRequestGoodDetails/SetAmountFinalOneRow", new { pkfCrmRequestGoodDetail = 0, amountFinal1 = 3 });
        Assert.False(missing.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task UpdateCrmRequestGoodCommand_replaces_the_header_fields_and_all_lines()
    {
        var (client, parties, id) = await CreateRequest();
        // The old line keys, kept so the test can show afterwards that none of them survives.
        var oldLines = (await Stored(id)).CrmRequestGoodDetails.Select(d => d.PkfCrmRequestGoodDetail).ToList();

        // The single posted line reuses the first old line's key but names the third goods with
        // quantity 7.
        var body = await Send(client, HttpMethod.Put, "api/CrmRequestGoods/UpdateCrmRequestGood", new
        {
            pkfCrmRequestGood = id, requestedDate = "1403/06/01", fkfProject = parties.Project, fkfStore = parties.Store,
            fkfTreater = parties.Treater, description = "ویرایش",
            details = new[] { new { pkfCrmRequestGoodDetail = oldLines[0], fkfGoods = parties.Goods[2], amountOrder1 = 7 } }
        });
        Assert.Equal(id, body.GetProperty("data").GetInt32());
        var request = await Stored(id);
        // RequestedDate is kept as the posted text, and user 1 is recorded as editor.
        Assert.Equal(("ویرایش", "1403/06/01", 1), (request.Description, request.RequestedDate, request.FkfContactEditor));
        var line = Assert.Single(request.CrmRequestGoodDetails);
        Assert.Equal((parties.Goods[2], 7m), (line.FkfGoods, line.amountOrder1));
        // The remaining line has a new key, so the update replaces the old lines with the posted
        // ones instead of editing a line in place.
        Assert.DoesNotContain(line.PkfCrmRequestGoodDetail, oldLines);

        // A project key of 0 makes the update fail.
        var noProject = await Send(client, HttpMethod.Put, "api/CrmRequestGoods/UpdateCrmRequestGood", new
        {
            pkfCrmRequestGood = id, fkfProject = 0, fkfStore = parties.Store, fkfTreater = parties.Treater,
            details = new[] { new { fkfGoods = parties.Goods[0], amountOrder1 = 1 } }
        });
        Assert.False(noProject.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task CancelCrmRequestGoodCommand_sets_the_cancelled_status()
    {
        var (client, _, id) = await CreateRequest();

        var answer = await client.PutAsJsonAsync("api/CrmRequestGoods/CancelCrmRequestGood", new { pkfCrmRequestGood = id });
        // Cancel answers with a bare integer, 0 on success, rather than an envelope, so the answer
        // is read as an int.
        Assert.Equal(0, await answer.Content.ReadFromJsonAsync<int>());
        // Status 3 marks the cancelled request.
        Assert.Equal(3, (await Stored(id)).FkfStatus);

        var missing = await Send(client, HttpMethod.Put, "api/CrmRequestGoods/CancelCrmRequestGood", new { pkfCrmRequestGood = 0 });
        // A missing key is reported in errorList with a message naming key 0.
        Assert.Contains(Errors(missing), e => e.Contains("درخواست کالا با شناسه 0"));
    }

    [Fact]
    public async Task AddCRMRequestGoodsCommand_adds_a_pending_request_with_its_lines()
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties();

        // This endpoint takes its lines as crmRequestGoodDetail, sends no workflow, and answers
        // with the bare new key.
        var answer = await client.PostAsJsonAsync("api/CrmRequestGoods/AddCRMRequestGoods", new
        {
            requestedDate = "1403/05/10", fkfProject = parties.Project, fkfStore = parties.Store, fkfTreater = parties.Treater,
            crmRequestGoodDetail = new[] { new { fkfGoods = parties.Goods[0], amountOrder1 = 2 }, new { fkfGoods = parties.Goods[1], amountOrder1 = 4 } }
        });
        var request = await Stored(await answer.Content.ReadFromJsonAsync<int>());
        // The request is stored with status 1, the given treater, and the date converted as in the
        // create command.
        Assert.Equal((1, parties.Treater, new DateOnly(2024, 7, 31)), (request.FkfStatus, request.FkfTreater, request.RequestedDateM));
        Assert.Equal([2m, 4m], request.CrmRequestGoodDetails.OrderBy(d => d.PkfCrmRequestGoodDetail).Select(d => d.amountOrder1));
    }

    [Fact]
    public async Task CRMContactGetActivePersonelsForNextActivityQuery_lists_active_staff_only_for_an_action_that_allows_it()
    {
        var (client, _, id) = await CreateRequest();
        // The group type may already exist from an earlier test in the shared database, so it is
        // seeded only when missing, which avoids a duplicate key.
        if (!await api.Read(db => db.Set<CRMContactGroupType>().AnyAsync(t => t.PKFContactGroupType == 1)))
            await api.Seed(new CRMContactGroupType { PKFContactGroupType = 1 });
        // One active and one inactive contact, both in group type 1, so IsActive alone separates
        // them.
        var staff = new CRMContact { Name = "مریم", Family = "کاظمی", IsActive = true };
        var former = new CRMContact { Name = "رضا", Family = "قدیمی", IsActive = false };
        await api.Seed(staff, former);
        await api.Seed(new CRMContactGroups { FkfContact = staff.PkfContact, FkfContactGroupType = 1 },
            new CRMContactGroups { FkfContact = former.PkfContact, FkfContactGroupType = 1 });
        var instance = (await Stored(id)).FkfWorkFlowInstance;
        // The largest activity-instance key of the request's workflow, used as its current
        // activity.
        var current = await api.Read(db => db.Set<ActivityInstance>().Where(a => a.WorkflowInstanceId == instance).MaxAsync(a => a.Id));

        // With actionName Refer, the active group members are listed. The query parameter is
        // spelled fkfAcivityInstanceId, as the endpoint expects.
        var refer = await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetActivePersonelsForNextActivity?fkfAcivityInstanceId={current}&actionName=Refer");
        var listed = refer.GetProperty("data").EnumerateArray().Select(c => c.GetProperty("pkfContact").GetInt32()).ToList();
        Assert.Contains(staff.PkfContact, listed);
        Assert.DoesNotContain(former.PkfContact, listed);

        // For Confirm, the data member is null, so this action yields no list at all.
        var confirm = await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetActivePersonelsForNextActivity?fkfAcivityInstanceId={current}&actionName=Confirm");
        Assert.Equal(JsonValueKind.Null, confirm.GetProperty("data").ValueKind);
    }
}
