/*
 * Checks the kartable views of the workflow engine: the owner and executor trees, which running
 * instances each user can see, an instance's activity history, and the single-instance view. Goods
 * requests (workflow definition 1) and inquiries (definition 2) are made through their API jobs,
 * and each one's workflow instance key is then read from the database. Engine then drives that
 * instance's newest activity through IWorkflowRuntime as the given contact. The tree helpers find
 * nodes by key and read countWorkflowInstances; they give null or zero when a node is absent,
 * which lets tests assert that an instance is hidden.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Extensions;
using General.Entity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using RavandEngine.Application.Dtos.WorkflowRuntime;
using RavandEngine.Application.Interfaces;
using RavandEngine.Domain.Entities;

namespace CrmWebApi.Tests;

[Collection("api")]
public class WorkflowKartableTests(ApiFactory api)
{
    /// <summary>
    /// Owner is the contact's key; the other fields are the keys of the treater, project, store and
    /// goods seeded with it.
    /// </summary>
    private record Parties(int Owner, int Treater, int Project, int Store, int Goods);

    /// <summary>A treater with its contact (the owner of its goods requests and inquiries), a project, a store and goods.</summary>
    private async Task<Parties> SeedParties(string name, string family)
    {
        // The project is a second treater; no codes are set because these tests only need the
        // keys.
        var treater = new Treater { fullName = name, accYear = 1403 };
        var project = new Treater { fullName = "پروژه کارتابل", accYear = 1403 };
        var store = new SalStore { StoreName = "انبار کارتابل", AccYear = 1403 };
        var goods = new SalGoods { GoodName = "کالای کارتابل", AccYear = 1403 };
        await api.Seed(treater, project, store, goods);
        CRMContact owner;
        do // contacts 1 and 2 are the signed-in users' own: an owner must be another
            await api.Seed(owner = new CRMContact { Name = name, Family = family, IsActive = true, FkfTreater = treater.pkfTreater });
        while (owner.PkfContact <= 2);
        return new Parties(owner.PkfContact, treater.pkfTreater, project.pkfTreater, store.PkfStore, goods.PkfGood);
    }

    /// <summary>A goods request for the treater through its job; gives its workflow instance.</summary>
    private async Task<int> CreateGoodsRequest(HttpClient client, Parties p)
    {
        // Post fails the test unless the job succeeds, so a broken setup stops here instead of
        // skewing the counts.
        var body = await Post(client, "api/CrmRequestGoods/CreateCrmRequestGood", new
        {
            workflowDefinitionId = 1, requestedDate = "1403/05/10", fkfProject = p.Project, fkfStore = p.Store, fkfTreater = p.Treater,
            description = "کارتابل", details = new[] { new { fkfGoods = p.Goods, amountOrder1 = 10 } }
        });
        var id = body.GetProperty("data").GetInt32();
        // The job returns the request's key; the workflow instance it started is found only on the
        // saved row.
        return await api.Read(db => db.Set<CrmRequestGood>().Where(r => r.PkfCrmRequestGood == id).Select(r => r.FkfWorkFlowInstance!.Value).FirstAsync());
    }

    /// <summary>An inquiry for the owner contact through its job; gives its workflow instance.</summary>
    private async Task<int> CreateInquiry(HttpClient client, Parties p)
    {
        var body = await Post(client, "api/CrmRequestInquiries/CreateCrmRequestInquiry", new
        {
            fkfContact = p.Owner, payoffDate = "1403/07/01", isLegal = true, memo = "کارتابل", address = "تهران", usance = 30,
            usanceSupplier = 0, weight = false, workflowDefinitionId = 2, weightSupplier = true, fkfTreaterSupplier = p.Treater,
            crmRequestInquiryDate = "1403/05/12", fkfStore = p.Store,
            details = new[] { new { fkfGoods = p.Goods, amount1 = 10, amount2 = 0, requestedFee = 100, buyFee = 90, finalFee = 110, calcBase = 1, calcBaseSupplier = 1 } }
        });
        var id = body.GetProperty("data").GetInt32();
        return await api.Read(db => db.Set<CrmRequestInquiry>().Where(r => r.PkfCrmRequestInquiry == id).Select(r => r.FkfWorkflowInstance!.Value).FirstAsync());
    }

    private static async Task<JsonElement> Post(HttpClient client, string url, object body)
    {
        var answer = await (await client.PostAsJsonAsync(url, body)).Content.ReadFromJsonAsync<JsonElement>();
        // The whole body is the assertion message, so a refusal shows the server's messages.
        Assert.True(answer.GetProperty("succeeded").GetBoolean(), answer.ToString());
        return answer;
    }

    /// <summary>
    /// The activity with the highest id is taken as the instance's current one.
    /// </summary>
    private Task<int> LastActivity(int instance)
        => api.Read(db => db.Set<ActivityInstance>().Where(a => a.WorkflowInstanceId == instance).MaxAsync(a => a.Id));

    /// <summary>What the workflow engine does when a contact takes (start) or finishes (execute) the instance's last activity.</summary>
    private async Task Engine(int instance, string contact, bool execute = false)
    {
        var activity = await LastActivity(instance);
        // The runtime is resolved in a scope of its own, which is disposed when the method
        // returns.
        using var scope = api.Services.CreateScope();
        var runtime = scope.ServiceProvider.GetRequiredService<IWorkflowRuntime>();
        // Starting makes the contact the activity's executor, as the executor tree then shows;
        // executing finishes the activity.
        if (execute)
            await runtime.ExecuteActivityAsync(new ExecuteActivityRequestDto { ActivityInstanceId = activity, UserId = contact });
        else
            await runtime.StartActivityAsync(new StartActivityRequestDto { ActivityInstanceId = activity, UserId = contact });
    }

    private static async Task<JsonElement[]> Tree(HttpClient client, string by)
    {
        var body = await client.GetFromJsonAsync<JsonElement>($"api/RVNKartable/GetKartableTreeBy{by}");
        Assert.True(body.GetProperty("succeeded").GetBoolean());
        return body.GetProperty("data").EnumerateArray().ToArray();
    }

    /// <summary>
    /// Null when no node has the key, which tests use to assert that an instance is hidden.
    /// </summary>
    private static JsonElement? Node(IEnumerable<JsonElement> nodes, string key)
        => nodes.Where(n => n.GetProperty("key").GetString() == key).Select(n => (JsonElement?)n).FirstOrDefault();

    /// <summary>
    /// A missing node counts as zero.
    /// </summary>
    private static int Count(IEnumerable<JsonElement> nodes, string key)
        => Node(nodes, key)?.GetProperty("countWorkflowInstances").GetInt32() ?? 0;

    /// <summary>
    /// Each child becomes its key, title and count, so a whole level can be compared in one
    /// assertion.
    /// </summary>
    private static (string? key, string? title, int count)[] Children(JsonElement node)
        => node.GetProperty("children").EnumerateArray()
            .Select(c => (c.GetProperty("key").GetString(), c.GetProperty("title").GetString(), c.GetProperty("countWorkflowInstances").GetInt32())).ToArray();

    [Fact]
    public async Task GetKartableTreeByOwnerQuery_counts_goods_requests_and_inquiries_under_their_owners_workflows_and_activities()
    {
        var client = await api.SignedInClient();
        // Two separate owners, each with fresh contacts, keep these counts apart from instances
        // made by other tests.
        var buyer = await SeedParties("بهرام", "مالکی");
        var customer = await SeedParties("نسرین", "مالک‌زاده");
        await CreateGoodsRequest(client, buyer);
        await CreateGoodsRequest(client, buyer);
        await CreateInquiry(client, customer);

        var tree = await Tree(client, "Owner");

        // Owner nodes are keyed by the contact's key, and a title carries its count in
        // parentheses.
        var buyerNode = Node(tree, buyer.Owner.ToString())!.Value;
        Assert.Equal("بهرام مالکی(2)", buyerNode.GetProperty("title").GetString());
        // A child key appends the workflow definition id and then the current activity's name;
        // both requests of definition 1 are waiting at SetAmountFinal.
        Assert.Equal([($"{buyer.Owner}_1", "درخواست کالا(2)", 2)], Children(buyerNode));
        Assert.Equal([($"{buyer.Owner}_1_SetAmountFinal", "تعیین مقدار نهایی(2)", 2)], Children(buyerNode.GetProperty("children")[0]));
        var customerNode = Node(tree, customer.Owner.ToString())!.Value;
        Assert.Equal([($"{customer.Owner}_2", "درخواست استعلام(1)", 1)], Children(customerNode));
        Assert.Equal([($"{customer.Owner}_2_PriceInquiry", "استعلام قیمت از تامین کننده(1)", 1)], Children(customerNode.GetProperty("children")[0]));
        // The first node is the ALL total and equals the sum of all the other top-level nodes.
        Assert.Equal(tree.Skip(1).Sum(n => n.GetProperty("countWorkflowInstances").GetInt32()), Count(tree, "ALL"));
    }

    [Fact]
    public async Task GetKartableTreeByExecutorQuery_counts_the_instances_under_the_contact_holding_their_last_activity()
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties("کامران", "مجری");
        var executor = new CRMContact { Name = "مریم", Family = "انجام‌دهنده", IsActive = true };
        await api.Seed(executor);
        // Unassigned instances from other tests share the database, so the unassigned count
        // (Contact-0) is taken before this test adds any.
        var waiting = Count(await Tree(client, "Executor"), "Contact-0");

        var taken = await CreateGoodsRequest(client, parties);
        await CreateInquiry(client, parties);
        // Only the goods request is taken by the executor; the inquiry stays unassigned.
        await Engine(taken, executor.PkfContact.ToString());

        var tree = await Tree(client, "Executor");
        var node = Node(tree, $"Contact-{executor.PkfContact}")!.Value;
        Assert.Equal(("مریم انجام‌دهنده(1)", 1), (node.GetProperty("title").GetString(), node.GetProperty("countWorkflowInstances").GetInt32()));
        // The inquiry raises the unassigned count by one, and the node's title shows the new
        // total.
        Assert.Equal((waiting + 1, $"بدون مجری({waiting + 1})"), (Count(tree, "Contact-0"), Node(tree, "Contact-0")!.Value.GetProperty("title").GetString()));
        Assert.Equal(tree.Skip(1).Sum(n => n.GetProperty("countWorkflowInstances").GetInt32()), Count(tree, "ALL"));
    }

    [Fact]
    public async Task The_kartable_holds_only_the_running_instances_the_signed_in_contact_owns_started_or_executes()
    {
        var admin = await api.SignedInClient();
        // A second user signs in, so the test can compare what each user sees.
        var sales = await api.SignedInClient("sales", "sales123");
        var parties = await SeedParties("پرویز", "دیده‌نشده");
        var owner = parties.Owner.ToString();
        var instance = await CreateGoodsRequest(admin, parties);
        Assert.Equal(1, Count(await Tree(admin, "Owner"), owner));
        // Before anyone takes the activity, the second user has no link to the instance, so no
        // node appears for them.
        Assert.Null(Node(await Tree(sales, "Owner"), owner));

        await Engine(instance, "2"); // the sales user's contact takes the activity
        Assert.Equal(1, Count(await Tree(sales, "Owner"), owner));
        // Taking the activity makes the instance visible to that user in both trees.
        Assert.Equal(1, Count(await Tree(sales, "Executor"), "Contact-2"));

        await Engine(instance, "2", execute: true);
        await Engine(instance, "2", execute: true); // the last activity: the instance is completed
        // A completed instance leaves both users' trees, including that of the user who created
        // it.
        Assert.Null(Node(await Tree(admin, "Owner"), owner));
        Assert.Null(Node(await Tree(sales, "Owner"), owner));
    }

    [Fact]
    public async Task GetKartableWorkflowInstanceHistoryQuery_lists_the_activities_the_instance_reached_in_order()
    {
        var client = await api.SignedInClient();
        var instance = await CreateGoodsRequest(client, await SeedParties("هوشنگ", "تاریخچه"));

        var history = await client.GetFromJsonAsync<JsonElement>($"api/RVNKartable/GetKartableWorkflowInstanceHistory?workflowInstanceId={instance}");

        var activities = history.GetProperty("activityHistories").EnumerateArray().ToArray();
        // The instance has reached two activities: the registration, finished on creation, and the
        // current final-amount step.
        Assert.Equal(["ثبت درخواست کالا", "تعیین مقدار نهایی"], activities.Select(a => a.GetProperty("activityName").GetString()));
        var registered = activities[0];
        Assert.Equal(1, registered.GetProperty("startedBy").GetInt32());
        // Each Fa field must equal its timestamp formatted by ToPersianDateTime; the current
        // activity has no completedAt yet.
        Assert.Equal(registered.GetProperty("completedAt").GetDateTime().ToPersianDateTime(), registered.GetProperty("completedAtFa").GetString());
        Assert.Equal(activities[1].GetProperty("createdAt").GetDateTime().ToPersianDateTime(), activities[1].GetProperty("createdAtFa").GetString());
        Assert.Equal(JsonValueKind.Null, activities[1].GetProperty("completedAt").ValueKind);

        var unknown = await client.GetFromJsonAsync<JsonElement>("api/RVNKartable/GetKartableWorkflowInstanceHistory?workflowInstanceId=987654");
        // An unknown instance gives an empty history rather than a failure.
        Assert.Empty(unknown.GetProperty("activityHistories").EnumerateArray());
    }

    [Fact]
    public async Task GetWorkflowInstanceByIdQuery_gives_the_instance_with_its_definition_owner_admin_and_current_activity()
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties("شیرین", "استعلامی");
        var instance = await CreateInquiry(client, parties);

        var body = await client.GetFromJsonAsync<JsonElement>($"api/RvnWorkflowInstance/GetWorkflowInstanceById?id={instance}");

        var data = body.GetProperty("data");
        // correlationTitle is the owner contact's name and family, and currentActivityTitle is the
        // step an inquiry waits at after creation.
        Assert.Equal((instance, 2, "درخواست استعلام", "شیرین استعلامی", "استعلام قیمت از تامین کننده"),
            (data.GetProperty("id").GetInt32(), data.GetProperty("workflowDefinitionId").GetInt32(), data.GetProperty("workflowDefinitionTitle").GetString(),
             data.GetProperty("correlationTitle").GetString(), data.GetProperty("currentActivityTitle").GetString()));
        Assert.StartsWith("درخواست استعلام شیرین استعلامی", data.GetProperty("title").GetString());
        Assert.Equal(data.GetProperty("createdAt").GetDateTime().ToPersianDateTime(), data.GetProperty("createdAtFa").GetString());
        // No one has taken the activity yet, so the executer title is null.
        Assert.Equal(JsonValueKind.Null, data.GetProperty("executerTitle").ValueKind);

        var unknown = await client.GetFromJsonAsync<JsonElement>("api/RvnWorkflowInstance/GetWorkflowInstanceById?id=987654");
        // An unknown id still succeeds, with null data.
        Assert.True(unknown.GetProperty("succeeded").GetBoolean());
        Assert.Equal(JsonValueKind.Null, unknown.GetProperty("data").ValueKind);
    }
}
