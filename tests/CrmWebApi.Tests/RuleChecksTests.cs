/*
 * Covers the rule-check endpoints for proformas and contracts. Each test seeds a sale with
 * SalesSeed, often alters it with a bulk update of its lines or its daily-price-list lines, and
 * calls a CheckRuleForProformas action through a signed-in client. It then checks the envelope's
 * flags, its errors or the invalidText messages. CheckRuleForProforma and CheckExistancyRule take
 * pkfProforma. GetDetailForEdit takes a list key plus project, store and goods, and
 * CheckRuleForFinance takes a contract key with an optional onlyRemain flag.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace CrmWebApi.Tests;

[Collection("api")]
public class RuleChecksTests(ApiFactory api)
{
    /// <summary>
    /// Rule failures arrive as strings in data.invalidText. errorList instead carries input errors
    /// such as missing or unknown keys.
    /// </summary>
    private static string[] Messages(JsonElement body) => body.GetProperty("data").GetProperty("invalidText").EnumerateArray().Select(m => m.GetString()!).ToArray();

    /// <summary>
    /// Runs a proforma check on the sale's proforma. job defaults to CheckRuleForProforma; the only
    /// other value used is CheckExistancyRule.
    /// </summary>
    private async Task<string[]> Rules(Sale sale, string job = "CheckRuleForProforma")
        => Messages(await (await api.SignedInClient()).GetAsync($"api/CheckRuleForProformas/{job}?pkfProforma={sale.Proforma}").Body());

    /// <summary>
    /// ExecuteUpdateAsync writes straight to the database for every line of the proforma in one
    /// statement, bypassing change tracking, and returns the number of rows changed.
    /// </summary>
    private Task<int> Lines(Sale sale, Action<UpdateSettersBuilder<SalProformaDetail>> set)
        => api.Read(db => db.Set<SalProformaDetail>().Where(d => d.FkfProforma == sale.Proforma).ExecuteUpdateAsync(set));

    /// <summary>
    /// The same bulk update, applied to the lines of the sale's daily price list, selected by
    /// FkfCrmDailyPrice.
    /// </summary>
    private Task<int> ListLine(Sale sale, Action<UpdateSettersBuilder<CRMDailyPriceDetail>> set)
        => api.Read(db => db.Set<CRMDailyPriceDetail>().Where(l => l.FkfCrmDailyPrice == sale.PriceList).ExecuteUpdateAsync(set));

    [Fact]
    public async Task CheckRuleForProformaQuery_passes_a_proforma_within_its_list_and_inventory()
    {
        var client = await api.SignedInClient();
        // With salable stock of 40000, every rule holds for the seeded proforma.
        var sale = await SalesSeed.Proforma(api, salable: 40000);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForProforma?pkfProforma={sale.Proforma}").Body();

        Assert.True(body.GetProperty("succeeded").GetBoolean());
        Assert.True(body.GetProperty("data").GetProperty("allRuleValidate").GetBoolean());
    }

    /// <summary>
    /// Each row expects exactly one message, so for that fee and salable stock the other rule must
    /// pass.
    /// </summary>
    [Theory]
    [InlineData(1000, 20000, "بیشتر از سقف موجودی فعلی است.")]
    [InlineData(900, 50000, "مبلغ تخفیف بیش از حد مجاز است")]
    public async Task CheckRuleForProformaQuery_flags_a_proforma_beyond_inventory_or_discount(double fee, int salable, string message)
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api, fee, salable);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForProforma?pkfProforma={sale.Proforma}").Body();

        Assert.False(body.GetProperty("succeeded").GetBoolean());
        Assert.Equal([message], Messages(body));
    }

    [Fact]
    public async Task CheckRuleForProformaQuery_requires_a_proforma_that_exists_and_its_list()
    {
        var client = await api.SignedInClient();
        // Key 0 fails the required-key check, and 987654 is expected not to exist. A proforma
        // seeded without a list fails at the daily-price-list lookup. The first errorList entry
        // names each cause.
        var none = await client.GetAsync("api/CheckRuleForProformas/CheckRuleForProforma?pkfProforma=0").Body();
        var unknown = await client.GetAsync("api/CheckRuleForProformas/CheckRuleForProforma?pkfProforma=987654").Body();
        var noList = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForProforma?pkfProforma={(await SalesSeed.Proforma(api, listed: false)).Proforma}").Body();
        Assert.Equal("شناسه پیش فاکتور الزامی است", none.GetProperty("errorList")[0].GetString());
        Assert.Equal("پیش فاکتور با این شناسه تعریف نشده است", unknown.GetProperty("errorList")[0].GetString());
        Assert.Equal("لیست قیمت روزانه یافت نشد", noList.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task CheckRuleForProformaQuery_and_CheckExistancyRuleQuery_match_a_line_in_its_own_store()
    {
        var sale = await SalesSeed.Proforma(api);
        var other = new SalStore { StoreCode = "S-2", StoreName = "South store", AccYear = 1403 };
        await api.Seed(other);
        // Moving both the proforma lines and the list lines to the same other store keeps them
        // matched, so neither check reports anything. Lines are paired with list lines by store as
        // well as by goods.
        await Lines(sale, s => s.SetProperty(d => d.FkfStore, other.PkfStore));
        await ListLine(sale, s => s.SetProperty(l => l.FkfStore, other.PkfStore));

        Assert.Empty(await Rules(sale));
        Assert.Empty(await Rules(sale, "CheckExistancyRule"));
    }

    [Fact]
    public async Task CheckRuleForProformaQuery_caps_the_usance_of_a_proforma_without_weight()
    {
        var sale = await SalesSeed.Proforma(api);
        // Usance 40 on the seeded proforma yields exactly the due-period message and nothing else.
        await api.Read(db => db.Set<SalProforma>().Where(p => p.pkfProforma == sale.Proforma).ExecuteUpdateAsync(s => s.SetProperty(p => p.Usance, 40)));

        Assert.Equal(["خطا در مدت سر رسید از فاکتور."], await Rules(sale));
    }

    [Fact]
    public async Task CheckRuleForProformaQuery_holds_the_second_unit_fee_not_its_quantity_to_the_least_second_fee()
    {
        var sale = await SalesSeed.Proforma(api);
        // With CalcBase 2 and a second-unit quantity of 100, set against a list Fee2 of 900 with
        // Discount2 0, no message comes back.
        await Lines(sale, s => s.SetProperty(d => d.CalcBase, 2).SetProperty(d => d.Amount2, 100));
        await ListLine(sale, s => s.SetProperty(l => l.Fee2, 900).SetProperty(l => l.Discount2, 0));

        Assert.Empty(await Rules(sale));
    }

    [Fact]
    public async Task CheckRuleForProformaQuery_counts_the_stock_of_a_list_line_once_for_two_rows()
    {
        // With salable stock of 23500 and a second row of the same goods and store, 1000 in the
        // second unit, two inventory messages come back, one for each row.
        var sale = await SalesSeed.Proforma(api, salable: 23500);
        await api.Seed(new SalProformaDetail { FkfProforma = sale.Proforma, FkfStore = sale.Store, FkfGoods = sale.Good, Amount2 = 1000, Fee = 1000, FeeAgreement = 1000, CalcBase = 2 });

        Assert.Equal(["بیشتر از سقف موجودی فعلی است.", "بیشتر از سقف موجودی فعلی است."], await Rules(sale));
    }

    [Fact]
    public async Task CheckExistancyRuleQuery_passes_when_every_line_is_in_the_list()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckExistancyRule?pkfProforma={sale.Proforma}").Body();

        Assert.True(body.GetProperty("data").GetProperty("allRuleValidate").GetBoolean());
    }

    [Fact]
    public async Task CheckExistancyRuleQuery_names_a_line_missing_from_the_list_and_a_proforma_without_a_list()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var other = new SalGoods { GoodCode = "G-X", GoodName = "Lime", AccYear = 1403 };
        await api.Seed(other);
        // A line for goods that have no entry in the sale's price list.
        await api.Seed(new SalProformaDetail { FkfProforma = sale.Proforma, FkfStore = sale.Store, FkfGoods = other.PkfGood, Amount1 = 100, Fee = 1000, CalcBase = 1 });
        var unlisted = await SalesSeed.Proforma(api, listed: false);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckExistancyRule?pkfProforma={sale.Proforma}").Body();
        var noList = await client.GetAsync($"api/CheckRuleForProformas/CheckExistancyRule?pkfProforma={unlisted.Proforma}").Body();

        // The message names the line's goods, store and project by their seeded names.
        Assert.Equal(["در لیست قیمت روزانه کالای=Lime در انبار=North store در پروژه=Dam project تعریف نشده است"], Messages(body));
        // Without a list, the check fails with an error rather than a rule message.
        Assert.Equal("لیست قیمت روزانه برای پیش فاکتور تعیین نشده است", noList.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task GetDetailForEditQuery_gives_the_asked_lists_line_with_names_and_stock()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        // A second list for the same goods, store and project, at fee 1200. The request below asks
        // for this list's key, not the sale's own list.
        var newer = SalesSeed.PriceList(sale.Good, sale.Store, sale.Project, 1200);
        await api.Seed(newer);
        // A stock record for the sale; its 60000 comes back as amount1.
        await SalesSeed.StoreHouse(api, sale, 1, 60000);

        var data = (await client.GetAsync($"api/CheckRuleForProformas/GetDetailForEdit?pkfDailyPrice={newer.PkfCRMDailyPrice}&fkfProject={sale.Project}&fkfStore={sale.Store}&fkfGood={sale.Good}").Body()).GetProperty("data");

        // The answer carries the asked list key and fee, the code and names resolved from their
        // keys, VAT 10 and the stock quantity.
        Assert.Equal((newer.PkfCRMDailyPrice, 1200, sale.GoodCode, "North store", "Dam project", 10.0, 60000),
            (data.GetProperty("fkfCRMDailyPrice").GetInt32(), data.GetProperty("fee1").GetInt32(), data.GetProperty("goodCode").GetString(), data.GetProperty("storeName").GetString(),
             data.GetProperty("project").GetString(), data.GetProperty("vatTax").GetDouble(), data.GetProperty("amount1").GetInt32()));
    }

    [Fact]
    public async Task GetDetailForEditQuery_requires_the_goods_and_a_line_that_exists()
    {
        var client = await api.SignedInClient();
        // fkfGood 0 fails the required check. An unknown list key fails with the not-defined
        // error.
        var body = await client.GetAsync("api/CheckRuleForProformas/GetDetailForEdit?pkfDailyPrice=1&fkfProject=1&fkfStore=1&fkfGood=0").Body();
        var unknown = await client.GetAsync("api/CheckRuleForProformas/GetDetailForEdit?pkfDailyPrice=987654&fkfProject=1&fkfStore=1&fkfGood=1").Body();
        Assert.Equal("شناسه کالا الزامی است", body.GetProperty("errorList")[0].GetString());
        Assert.Equal("جزئیات لیست قیمت تعریف نشده است", unknown.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task CheckRuleForFinanceQuery_passes_a_contract_paid_in_full_by_its_due_date()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var contract = await SalesSeed.Contract(api, client, sale);
        // Paying 25300000 by the due date covers the contract in full, so the remainder
        // mandehTashim is 0.
        await SalesSeed.Payment(api, sale, 25300000, "1403/10/01", contract, 25300000);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForFinance?pkfContract={contract}").Body();

        Assert.True(body.GetProperty("data").GetProperty("allRuleValidate").GetBoolean());
        Assert.Equal(0, body.GetProperty("data").GetProperty("mandehTashim").GetInt64());
    }

    [Fact]
    public async Task CheckRuleForFinanceQuery_flags_a_late_and_partial_payment_and_only_the_remainder_when_asked()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var contract = await SalesSeed.Contract(api, client, sale);
        // The same contract paid 20000000 on a later date triggers both the late rule and the
        // partial rule. The remainder is 25300000 - 20000000 = 5300000.
        await SalesSeed.Payment(api, sale, 20000000, "1403/10/05", contract, 20000000);

        var body = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForFinance?pkfContract={contract}").Body();
        // onlyRemain=true keeps only the partial-payment message and drops the late one.
        var remainOnly = await client.GetAsync($"api/CheckRuleForProformas/CheckRuleForFinance?pkfContract={contract}&onlyRemain=true").Body();

        Assert.Equal(["پرداخت با تاخیر انجام شده است", "مبلغ پرداختی ناقص است"], Messages(body));
        Assert.Equal(5300000, body.GetProperty("data").GetProperty("mandehTashim").GetInt64());
        Assert.Equal(["مبلغ پرداختی ناقص است"], Messages(remainOnly));
    }

    [Fact]
    public async Task CheckRuleForFinanceQuery_requires_a_contract_that_exists()
    {
        var client = await api.SignedInClient();
        // Contract key 0 fails the required check, and 987654 fails the existence check.
        var none = await client.GetAsync("api/CheckRuleForProformas/CheckRuleForFinance?pkfContract=0").Body();
        var unknown = await client.GetAsync("api/CheckRuleForProformas/CheckRuleForFinance?pkfContract=987654").Body();
        Assert.Equal("شناسه فاکتور الزامی است", none.GetProperty("errorList")[0].GetString());
        Assert.Equal("فاکتور با این شناسه تعریف نشده است", unknown.GetProperty("errorList")[0].GetString());
    }
}
