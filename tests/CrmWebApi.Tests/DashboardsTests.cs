/*
 * Seeds one shared set of contacts, campaign sessions, proformas and contracts, then calls each
 * Reports dashboard endpoint and checks the rate and total it derives from that data.
 * InitializeAsync guards the seeding with a static semaphore and flag so that the class seeds only
 * once. The big buyer's generated name is kept in a static field for the per-buyer check. Requests
 * go through Get, which signs in and reads the raw JSON body, and RateAndTotal, which expects
 * exactly one row. The last tests send an incomplete or unreadable period and check the failure
 * message.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using General.Entity;

namespace CrmWebApi.Tests;

/// <summary>
/// The dashboards (Features/Reports) over two months of their own: contacts entered (with their first campaign
/// session) in March and April 2031; proformas and contracts of 1399/03 and 1399/04.
/// </summary>
[Collection("api")]
public class DashboardsTests(ApiFactory api) : IAsyncLifetime
{
    /// <summary>
    /// These fields are static because xUnit builds a new instance of the class for each test. The
    /// semaphore lets only one test at a time check and set _seeded.
    /// </summary>
    private static readonly SemaphoreSlim Once = new(1, 1);
    private static bool _seeded;
    private static string _buyer = "";

    public async Task InitializeAsync()
    {
        await Once.WaitAsync();
        try
        {
            if (!_seeded)
                await Seed();
            // This line is reached only when Seed returned. If Seed throws, the exception leaves
            // through finally, the gate is released, and the next test seeds again.
            _seeded = true;
        }
        finally
        {
            Once.Release();
        }
    }

    public Task DisposeAsync() => Task.CompletedTask;

    private async Task Seed()
    {
        // The random six-character suffix gives the big buyer a name of its own, so the detail
        // test reads the expected title back from _buyer instead of a literal.
        var big = new Treater { fullName = "Big buyer " + Guid.NewGuid().ToString("N")[..6], accYear = 1399 };
        var small = new Treater { fullName = "Small buyer", accYear = 1399 };
        var campaign = new CRMCampaign { StartDate = new DateTime(2031, 1, 1), EndDate = new DateTime(2031, 12, 31), IsActive = true };
        await api.Seed(big, small, campaign);
        _buyer = big.fullName;

        // March: 2 contacts; April: 3 contacts, 2 of whom became treaters (one also met again in May).
        var contacts = new[] { null, null, big.pkfTreater, small.pkfTreater, (int?)null }
            .Select(t => new CRMContact { Name = "Dashboard", FkfTreater = t }).ToArray();
        await api.Seed(contacts);
        // These are day offsets from 1 March 2031. Offsets 3 and 20 fall in March (4th, 21st), and
        // 33, 40 and 59 fall in April (3rd, 10th, 29th). That gives two March contacts and three
        // April ones, and of the April contacts, contacts[2] and contacts[3] are linked to
        // treaters.
        var days = new[] { 3, 20, 33, 40, 59 };
        // Each contact gets one session on its own day. The extra May session belongs to the big
        // buyer's contact, which already entered in April.
        await api.Seed(contacts.Select((c, i) => (object)new CRMCampaignSession
        {
            FkfCampaign = campaign.PkfCampaign, FkfContact = c.PkfContact, CreatedDate = new DateTime(2031, 3, 1).AddDays(days[i])
        }).Append(new CRMCampaignSession { FkfCampaign = campaign.PkfCampaign, FkfContact = contacts[2].PkfContact, CreatedDate = new DateTime(2031, 5, 2) })
            .ToArray());

        // Proformas: 1399/03 one of 400 and two cancelled; 1399/04 one of 1000 and one cancelled of 800.
        var proformas = new[] { ("1399/03/05", 1), ("1399/03/06", 3), ("1399/03/07", 3), ("1399/04/02", 1), ("1399/04/09", 3) }
            .Select(p => new SalProforma { ProformaDate = p.Item1, FkfStatus = p.Item2, AccYear = 1399 }).ToArray();
        await api.Seed(proformas);
        // The line totals are 4×100 = 400 for the March proforma and 10×100 = 1000 for the open
        // April one. The cancelled April one is 5×200 = 1000, less 10% = 900, less 100 = 800. The
        // two cancelled March proformas have no lines.
        await api.Seed(
            Line(proformas[0], 1, 4, 0, 100, 0), Line(proformas[3], 1, 10, 0, 100, 0), Line(proformas[4], 2, 0, 5, 200, 100));

        // Contracts: 1399/03 2000 to the big buyer; 1399/04 3000 to the big buyer and 1000 to the small one.
        var contracts = new[] { ("1399/03/11", big, 2000L), ("1399/04/03", big, 3000L), ("1399/04/10", small, 1000L) }
            .Select(c => new SalContract
            {
                ContractDate = c.Item1, FkfTreater = c.Item2.pkfTreater, AccYear = 1399,
                SalContractDetails = { new SalContractDetail { TotalPrice = c.Item3 } }
            }).ToArray();
        // The contracts reference the buyers' keys, so they are seeded after the treaters. March
        // totals 2000 from one buyer, and April totals 3000 + 1000 = 4000 from two buyers.
        await api.Seed(contracts);
    }

    /// <summary>A proforma line: quantity (amount1 or amount2 by calc base) times fee, less a 10% and a fixed discount.</summary>
    private static SalProformaDetail Line(SalProforma proforma, int calcBase, decimal amount1, decimal amount2, double fee, int discount)
        => new()
        {
            FkfProforma = proforma.pkfProforma, CalcBase = calcBase, Amount1 = amount1, Amount2 = amount2, Fee = fee,
            DiscountP = discount, DiscountPercent = discount > 0 ? 10 : 0
        };

    /// <summary>
    /// Signs in anew for every call and reads the body as JSON whatever the status code, so failure
    /// answers can be inspected too.
    /// </summary>
    private async Task<JsonElement> Get(string url)
        => await (await (await api.SignedInClient()).GetAsync("api/Reports/" + url)).Content.ReadFromJsonAsync<JsonElement>();

    private async Task<(int rate, long total)> RateAndTotal(string url)
    {
        // Single throws unless the data array holds exactly one row.
        var row = (await Get(url)).GetProperty("data").EnumerateArray().Single();
        return (row.GetProperty("rate").GetInt32(), row.GetProperty("total").GetInt64());
    }

    /// <summary>
    /// April has 3 contacts against 2 in March, so the growth is (3 − 2) / 2 = 50%.
    /// </summary>
    [Fact]
    public async Task ReportDashboardContactAllQuery_counts_the_contacts_entered_and_their_growth()
        => Assert.Equal((50, 3L), await RateAndTotal(
            "ReportDashboardContactAll?Month_From=2031-04-01&Month_To=2031-04-30&MonthOld_From=2031-03-01&MonthOld_To=2031-03-31"));

    /// <summary>
    /// Two of April's 3 contacts became treaters, and 2 / 3 ≈ 66.7 is expected as 67.
    /// </summary>
    [Fact]
    public async Task ReportDashboardContactConvertQuery_counts_the_contacts_that_became_treaters()
        => Assert.Equal((67, 2L), await RateAndTotal("ReportDashboardContactConvert?Month_From=2031-04-01&Month_To=2031-04-30"));

    [Fact]
    public async Task ReportDashboardContactInMonthQuery_gives_each_months_contacts_and_share()
    {
        var data = (await Get("ReportDashboardContactInMonth?Month_From=2031-03-01&Month_To=2031-05-31")).GetProperty("data");

        var rows = data.EnumerateArray().Select(r => (r.GetProperty("title").GetString(), r.GetProperty("rate").GetInt32(), r.GetProperty("total").GetInt32()));
        // Shares are of the 5 contacts in the range: 2/5 = 40 and 3/5 = 60. May shows 0 although
        // it holds a session, because that contact first entered in April.
        Assert.Equal([("2031-03", 40, 2), ("2031-04", 60, 3), ("2031-05", 0, 0)], rows);
    }

    /// <summary>
    /// April sums 1000 + 800 = 1800, the cancelled proforma included, against March's 400: (1800 −
    /// 400) / 400 = 350%.
    /// </summary>
    [Fact]
    public async Task ReportDashboardProformaAllQuery_sums_the_months_proformas_against_the_older_month()
        => Assert.Equal((350, 1800L), await RateAndTotal("ReportDashboardProformaAll?Month=1399/04&MonthOld=1399/03"));

    /// <summary>
    /// One cancelled proforma in April against two in March gives (1 − 2) / 2 = −50%.
    /// </summary>
    [Fact]
    public async Task DashboardCancelProformaQuery_counts_the_months_cancelled_proformas()
        => Assert.Equal((-50, 1L), await RateAndTotal("DashboardCancelProforma?Month=1399/04&MonthOld=1399/03"));

    /// <summary>
    /// April's contracts total 4000 against 2000 in March, a rise of (4000 − 2000) / 2000 = 100%.
    /// </summary>
    [Fact]
    public async Task ReportDashboardSaleInMonthQuery_sums_the_months_sales_against_the_older_month()
        => Assert.Equal((100, 4000L), await RateAndTotal("ReportDashboardSaleInMonth?Month=1399/04&MonthOld=1399/03"));

    [Fact]
    public async Task ReportDashboardSaleInYearQuery_gives_the_sales_of_each_month_of_the_year()
    {
        var data = (await Get("ReportDashboardSaleInYear?Year=1399")).GetProperty("data");

        // There is one row per month of the year, indexed from zero, so index 2 is 1399/03 and
        // index 3 is 1399/04. The twelfth month has no contracts and still appears with 0.
        Assert.Equal(12, data.GetArrayLength());
        Assert.Equal(("1399/03", 2000m), (data[2].GetProperty("month").GetString(), data[2].GetProperty("total").GetDecimal()));
        Assert.Equal(4000m, data[3].GetProperty("total").GetDecimal());
        Assert.Equal(0m, data[11].GetProperty("total").GetDecimal());
    }

    /// <summary>
    /// April has two buyers against March's one: (2 − 1) / 1 = 100%.
    /// </summary>
    [Fact]
    public async Task ReportDashboardTreaterAllQuery_counts_the_months_buyers()
        => Assert.Equal((100, 2L), await RateAndTotal("ReportDashboardTreaterAll?Month=1399/04&MonthOld=1399/03"));

    [Fact]
    public async Task ReportDashboardTreaterDetailsQuery_gives_each_buyers_amount_and_share_of_the_month()
    {
        var data = (await Get("ReportDashboardTreaterDetails?Month=1399/04")).GetProperty("data");

        var rows = data.EnumerateArray().Select(r => (r.GetProperty("title").GetString(), r.GetProperty("amount").GetInt64(), r.GetProperty("rate").GetDouble()));
        // The shares are of April's 4000, so 3000 is 75 and 1000 is 25, with the big buyer listed
        // first.
        Assert.Equal([(_buyer, 3000L, 75.0), ("Small buyer", 1000L, 25.0)], rows);
    }

    /// <summary>
    /// Each case leaves out one required period parameter and expects the message that names it.
    /// </summary>
    [Theory]
    [InlineData("ReportDashboardContactAll?Month_From=2031-04-01&Month_To=2031-04-30&MonthOld_From=2031-03-01", "MonthOld_ToIsRequired")]
    [InlineData("ReportDashboardContactConvert?Month_From=2031-04-01", "Month_ToIsRequired")]
    [InlineData("ReportDashboardContactInMonth?Month_To=2031-04-30", "Month_FromIsRequired")]
    [InlineData("ReportDashboardProformaAll?Month=1399/04", "MonthOldIsRequired")]
    [InlineData("DashboardCancelProforma?MonthOld=1399/03", "MonthIsRequired")]
    [InlineData("ReportDashboardSaleInMonth?MonthOld=1399/03", "MonthIsRequired")]
    [InlineData("ReportDashboardSaleInYear", "YearIsRequired")]
    [InlineData("ReportDashboardTreaterAll?MonthOld=1399/03", "MonthIsRequired")]
    [InlineData("ReportDashboardTreaterDetails", "MonthIsRequired")]
    public async Task A_dashboard_without_its_period_says_which_is_missing(string url, string message)
    {
        var answer = await Get(url);

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal(message, answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task A_dashboard_given_a_date_it_cannot_read_fails_with_the_databases_message()
    {
        // The test only checks that the failure message echoes the unreadable value.
        var answer = await Get("ReportDashboardContactConvert?Month_From=soon&Month_To=2031-04-30");

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Contains("soon", answer.GetProperty("messages").GetString());
    }
}
