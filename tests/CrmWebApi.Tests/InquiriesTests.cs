/*
 * Exercises the request-inquiry endpoints end to end through the shared api fixture, reading back
 * both the JSON answers and the stored rows. Each test seeds a supplier, a store, two goods and a
 * contact, then posts an inquiry with two lines through a signed-in client. The helpers build
 * anonymous request bodies whose property names match the JSON the endpoints bind, and they parse
 * every answer as a raw JsonElement so tests can read succeeded, data and errorList directly.
 * Proforma, update and cancel tests need an existing inquiry id, so each of them calls
 * CreateInquiry first.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using General.Entity;
using Microsoft.EntityFrameworkCore;
using RavandEngine.Domain.Entities;
using RavandEngine.Domain.Enums;

namespace CrmWebApi.Tests;

/// <summary>
/// Tests in the xUnit "api" collection share one ApiFactory instance and do not run in parallel
/// with each other.
/// </summary>
[Collection("api")]
public class InquiriesTests(ApiFactory api)
{
    /// <summary>
    /// Sent as workflowDefinitionId in every new inquiry and compared with the WorkflowDefinitionId
    /// of the instance that creation starts.
    /// </summary>
    private const int InquiryWorkflow = 2;

    /// <summary>
    /// Keys of the seeded rows. Goods holds the two goods keys in seed order, so Goods[0] and
    /// Goods[1] are the first and second lines of a created inquiry.
    /// </summary>
    private record Parties(int Contact, int Supplier, int Store, int[] Goods);

    /// <summary>A contact of a treater, a supplier, a store and two goods of 1403.</summary>
    private async Task<Parties> SeedParties()
    {
        var supplier = new Treater { fullName = "تامین کننده", accYear = 1403 };
        var store = new SalStore { StoreName = "انبار", AccYear = 1403 };
        var goods = new[] { new SalGoods { GoodName = "میلگرد", AccYear = 1403 }, new SalGoods { GoodName = "ورق", AccYear = 1403 } };
        await api.Seed([supplier, store, .. goods]);
        // The contact is seeded in a second call because FkfTreater reads supplier.pkfTreater,
        // which relies on the first Seed having filled in the supplier's key.
        var contact = new CRMContact { Name = "سارا", Family = "احمدی", IsActive = true, FkfTreater = supplier.pkfTreater };
        await api.Seed(contact);
        return new Parties(contact.PkfContact, supplier.pkfTreater, store.PkfStore, goods.Select(g => g.PkfGood).ToArray());
    }

    /// <summary>
    /// requestedFee, amount2 and both calc bases are fixed, so only the goods, quantity and fees
    /// vary between tests. A buyFee of 0 is how tests make a line that a proforma cannot be built
    /// from.
    /// </summary>
    private static object Line(int goods, decimal amount1, double buyFee, double finalFee)
        => new { fkfGoods = goods, amount1, amount2 = 0, requestedFee = 100, buyFee, finalFee, calcBase = 1, calcBaseSupplier = 1 };

    /// <summary>
    /// store is passed separately from p.Store so a test can send 0 for a missing store, and
    /// details is nullable so a test can send no line list at all.
    /// </summary>
    private static object NewInquiry(Parties p, int store, object[]? details) => new
    {
        fkfContact = p.Contact, fkfProject = (int?)null, payoffDate = "1403/07/01", isLegal = true, memo = "استعلام", address = "تهران",
        usance = 30, usanceSupplier = 0, weight = false, workflowDefinitionId = InquiryWorkflow, weightSupplier = true,
        fkfTreaterSupplier = p.Supplier, crmRequestInquiryDate = "1403/05/12", fkfStore = store, details
    };

    /// <summary>
    /// The update body carries the inquiry key and a whole new line list, which replaces the stored
    /// lines. usance is a parameter so a test can send a negative value.
    /// </summary>
    private static object Update(int id, Parties p, int usance, params object[] details) => new
    {
        pkfCrmRequestInquiry = id, fkfContact = p.Contact, payoffDate = "1403/07/01", isLegal = true, memo = "ویرایش",
        usance, usanceSupplier = 10, weightSupplier = true, fkfTreaterSupplier = p.Supplier, crmRequestInquiryDate = "1403/05/12",
        fkfStore = p.Store, details
    };

    /// <summary>
    /// Both lines share buyFee, which defaults to 90 so a proforma can be built. Quantities 10 and
    /// 4 with final fees 110 and 210 are the pairs the proforma test expects back. The client is
    /// returned so follow-up calls run as the same signed-in user.
    /// </summary>
    private async Task<(HttpClient client, Parties parties, int id)> CreateInquiry(double buyFee = 90)
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties();
        var body = await Send(client, HttpMethod.Post, "api/CrmRequestInquiries/CreateCrmRequestInquiry", NewInquiry(parties, parties.Store,
            [Line(parties.Goods[0], 10, buyFee, 110), Line(parties.Goods[1], 4, buyFee, 210)]));
        Assert.True(body.GetProperty("succeeded").GetBoolean());
        return (client, parties, body.GetProperty("data").GetInt32());
    }

    /// <summary>
    /// The status code is not checked; the body is parsed whatever the status, so failed answers
    /// are inspected through their succeeded and errorList properties.
    /// </summary>
    private static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object body)
    {
        var answer = await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) });
        return await answer.Content.ReadFromJsonAsync<JsonElement>();
    }

    private Task<JsonElement> CreateProforma(HttpClient client, int id)
        => Send(client, HttpMethod.Post, "api/CrmRequestInquiries/CreateProformaFromRequestInquiry", new { pkfRequestInquiry = id });

    /// <summary>
    /// Reloads the inquiry with its Details through a separate read. FirstAsync throws when the key
    /// is not stored.
    /// </summary>
    private Task<CrmRequestInquiry> Stored(int id)
        => api.Read(db => db.Set<CrmRequestInquiry>().Include(r => r.Details).FirstAsync(r => r.PkfCrmRequestInquiry == id));

    /// <summary>
    /// Tests match this first message by substring with Assert.Contains, not by its full text.
    /// </summary>
    private static string FirstError(JsonElement body) => body.GetProperty("errorList")[0].GetString()!;

    [Fact]
    public async Task CreateCrmRequestInquiryCommand_stores_the_inquiry_once_and_starts_its_workflow()
    {
        var (_, parties, id) = await CreateInquiry();

        var inquiry = await Stored(id);
        // Compares year, status, creating user and line count in one value tuple; the two lines
        // are the ones CreateInquiry posted.
        Assert.Equal((1403, 1, 1, 2), (inquiry.AccYear, inquiry.FkfStatus, inquiry.FkfCreateUser, inquiry.Details.Count));
        Assert.NotNull(inquiry.CreateDateM);
        var instance = await api.Read(db => db.Set<WorkflowInstance>().Include(w => w.ActivityInstances).Include(w => w.Variables)
            .FirstAsync(w => w.Id == inquiry.FkfWorkflowInstance));
        // CorrelationId is the contact key rendered as text.
        Assert.Equal((InquiryWorkflow, parties.Contact.ToString()), (instance.WorkflowDefinitionId, instance.CorrelationId));
        Assert.Equal($"درخواست استعلام سارا احمدی سریال {inquiry.Serial}", instance.Title);
        // Ordered by Id, the first activity instance must be Completed and the second Ready.
        Assert.Equal([ActivityInstanceStatus.Completed, ActivityInstanceStatus.Ready], instance.ActivityInstances.OrderBy(a => a.Id).Select(a => a.Status));
        // The supplier key is stored as the string value of the FkfTreater workflow variable.
        Assert.Contains(instance.Variables, v => v.Name == "FkfTreater" && v.Value == parties.Supplier.ToString());
    }

    [Fact]
    public async Task CreateCrmRequestInquiryCommand_rejects_a_missing_store_and_a_missing_line_list()
    {
        var client = await api.SignedInClient();
        var parties = await SeedParties();

        // A store key of 0 stands for no store, and the first error must mention it.
        var noStore = await Send(client, HttpMethod.Post, "api/CrmRequestInquiries/CreateCrmRequestInquiry",
            NewInquiry(parties, 0, [Line(parties.Goods[0], 1, 1, 1)]));
        Assert.Contains("انبار", FirstError(noStore));
        // Sends a null details list; the request must fail outright.
        var noLines = await Send(client, HttpMethod.Post, "api/CrmRequestInquiries/CreateCrmRequestInquiry", NewInquiry(parties, parties.Store, null));
        Assert.False(noLines.GetProperty("succeeded").GetBoolean());
        Assert.Contains("درخواست استعلام", FirstError(noLines));
    }

    [Fact]
    public async Task GetCrmRequestInquiryListQuery_lists_the_year_s_inquiries_with_their_line_count()
    {
        var (client, _, id) = await CreateInquiry();
        var serial = (await Stored(id)).Serial;

        // Today's date in yyyy-MM-dd form for both bounds, so the range brackets an inquiry
        // created during this test run.
        var today = DateTime.Today.ToString("yyyy-MM-dd");
        var body = await client.GetFromJsonAsync<JsonElement>($"api/CrmRequestInquiries/GetCrmRequestInquiryList?Serial={serial}&FromDate={today}&ToDate={today}");
        // Assert.Single requires the serial together with the date range to match exactly one row,
        // whose detailsCount must be 2.
        var row = Assert.Single(body.GetProperty("data").EnumerateArray());
        Assert.Equal((id, 2), (row.GetProperty("pkfCrmRequestInquiry").GetInt32(), row.GetProperty("detailsCount").GetInt32()));

        // A client signed in for a different accYear gets no rows for the same serial, so the list
        // is scoped to the caller's year.
        var otherYear = await api.SignedInClient(accYear: 1402);
        var none = await otherYear.GetFromJsonAsync<JsonElement>($"api/CrmRequestInquiries/GetCrmRequestInquiryList?Serial={serial}");
        Assert.Empty(none.GetProperty("data").EnumerateArray());
    }

    [Fact]
    public async Task CreateProformaFromRequestInquiryCommand_creates_a_proforma_of_the_final_fees_that_the_inquiry_is_then_found_by()
    {
        var (client, parties, id) = await CreateInquiry();

        // The data of a successful proforma answer is the new proforma key.
        var proformaId = (await CreateProforma(client, id)).GetProperty("data").GetInt32();
        var proforma = await api.Read(db => db.Set<SalProforma>().Include(p => p.SalProformaDetails).FirstAsync(p => p.pkfProforma == proformaId));
        Assert.Equal((parties.Contact, parties.Store, 1403, 30), (proforma.FkfContact, proforma.FkfStore, proforma.AccYear, proforma.Usance));
        Assert.Equal((await Stored(id)).FkfWorkflowInstance, proforma.FkfWorkflowInstance);
        // Ordered by detail key, the amounts 10 and 4 come with fees 110 and 210. These are the
        // final fees, not the buy fee of 90.
        Assert.Equal([(10m, 110d), (4m, 210d)], proforma.SalProformaDetails.OrderBy(d => d.PkfProformaDetail).Select(d => (d.Amount1, d.Fee)));
        // Creating the proforma also links it back to the inquiry, which is what the lookup by
        // ProformaId below relies on.
        Assert.Equal(proformaId, (await Stored(id)).FkfProforma);

        var found = await client.GetFromJsonAsync<JsonElement>($"api/CrmRequestInquiries/GetCrmRequestInquiryByProformaId?ProformaId={proformaId}");
        var inquiry = found.GetProperty("data");
        Assert.Equal((id, "سارا احمدی", "تامین کننده"), (inquiry.GetProperty("pkfCrmRequestInquiry").GetInt32(),
            inquiry.GetProperty("contactName").GetString(), inquiry.GetProperty("supplierName").GetString()));
    }

    [Fact]
    public async Task CreateProformaFromRequestInquiryCommand_refuses_an_inquiry_without_a_buy_fee()
    {
        // Both lines get a buy fee of 0.
        var (client, _, id) = await CreateInquiry(buyFee: 0);

        var body = await CreateProforma(client, id);
        Assert.Contains("مبلغ خرید", FirstError(body));
        // The refused request must leave FkfProforma null, so no proforma was linked.
        Assert.Null((await Stored(id)).FkfProforma);
    }

    [Fact]
    public async Task GetCrmRequestInquiryByProformaIdQuery_reports_a_proforma_without_inquiry()
    {
        var client = await api.SignedInClient();

        // Proforma key 0 has no inquiry, and the error must name that key.
        var body = await (await client.GetAsync("api/CrmRequestInquiries/GetCrmRequestInquiryByProformaId?ProformaId=0")).Content.ReadFromJsonAsync<JsonElement>();
        Assert.Contains("پیش فاکتور 0", FirstError(body));
    }

    [Fact]
    public async Task UpdateCrmRequestInquiryCommand_replaces_the_lines_and_the_linked_proforma()
    {
        var (client, parties, id) = await CreateInquiry();
        // A proforma is created first so the update has a linked proforma to replace.
        var oldProforma = (await CreateProforma(client, id)).GetProperty("data").GetInt32();

        // Usance 45 and a single line of the second goods with quantity 7, buy fee 150 and final
        // fee 190.
        var body = await Send(client, HttpMethod.Put, "api/CrmRequestInquiries/UpdateCrmRequestInquiry",
            Update(id, parties, 45, Line(parties.Goods[1], 7, 150, 190)));
        Assert.Equal(id, body.GetProperty("data").GetInt32());
        var inquiry = await Stored(id);
        Assert.Equal(("ویرایش", 45, 1), (inquiry.Memo, inquiry.Usance, inquiry.FkfEditUser));
        Assert.Equal((parties.Goods[1], 7m), (Assert.Single(inquiry.Details).FkfGoods, inquiry.Details.Single().Amount1));
        // The inquiry must point at a new proforma, the old proforma row must be gone, and the new
        // one's only detail fee must be 190.
        Assert.NotEqual(oldProforma, inquiry.FkfProforma);
        Assert.False(await api.Read(db => db.Set<SalProforma>().AnyAsync(p => p.pkfProforma == oldProforma)));
        Assert.Equal(190d, await api.Read(db => db.Set<SalProformaDetail>().Where(d => d.FkfProforma == inquiry.FkfProforma).Select(d => d.Fee).SingleAsync()));
        // The pkfProforma workflow variable of the inquiry's instance is moved to the new proforma
        // key as well.
        Assert.Equal(inquiry.FkfProforma.ToString(), await api.Read(db => db.Set<WorkflowVariable>()
            .Where(v => v.WorkflowInstanceId == inquiry.FkfWorkflowInstance && v.Name == "pkfProforma").Select(v => v.Value).SingleAsync()));

        // A line without a buy fee is refused before anything is written, as the proforma could not be rebuilt.
        var zeroFee = await Send(client, HttpMethod.Put, "api/CrmRequestInquiries/UpdateCrmRequestInquiry",
            Update(id, parties, 50, Line(parties.Goods[0], 2, 0, 190)));
        Assert.Contains("مبلغ خرید", FirstError(zeroFee));
        var kept = await Stored(id);
        // Usance stays 45, the proforma key is unchanged and the buy fee is still 150, so nothing
        // from the refused update was stored.
        Assert.Equal((45, inquiry.FkfProforma, 150d), (kept.Usance, kept.FkfProforma, kept.Details.Single().BuyFee));
        Assert.True(await api.Read(db => db.Set<SalProforma>().AnyAsync(p => p.pkfProforma == kept.FkfProforma)));

        // A usance of -1 is refused with an error that must contain the expected text.
        var negative = await Send(client, HttpMethod.Put, "api/CrmRequestInquiries/UpdateCrmRequestInquiry",
            Update(id, parties, -1, Line(parties.Goods[0], 1, 1, 1)));
        Assert.Contains("مدت سررسید", FirstError(negative));
    }

    [Fact]
    public async Task CancelCrmRequestInquiryCommand_deactivates_the_inquiry()
    {
        var (client, _, id) = await CreateInquiry();

        var answer = await client.PutAsJsonAsync("api/CrmRequestInquiries/CancelCrmRequestInquiry", new { pkfCrmRequestInquiry = id });
        // On success this endpoint answers with a bare integer 0 instead of the usual envelope,
        // and the stored status becomes 3.
        Assert.Equal(0, await answer.Content.ReadFromJsonAsync<int>());
        Assert.Equal(3, (await Stored(id)).FkfStatus);

        // Key 0 matches no inquiry, and the error must name that key.
        var missing = await Send(client, HttpMethod.Put, "api/CrmRequestInquiries/CancelCrmRequestInquiry", new { pkfCrmRequestInquiry = 0 });
        Assert.Contains("درخواست استعلام 0", FirstError(missing));
    }
}
