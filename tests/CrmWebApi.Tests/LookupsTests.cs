/*
 * Integration tests for the API's lookup endpoints. Each test seeds its own rows through api.Seed,
 * calls one endpoint with a signed-in client from the shared ApiFactory, and checks the data array
 * of the JSON envelope. Get unwraps that envelope and fails the test when succeeded is false, and
 * Strings pulls one property out of every array element. Some endpoints list whole tables that
 * other tests also fill. Those tests check with Contains or relative order. The year-filtered
 * tests use exact lists, because the years 1481 to 1483 are seeded only here.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Tests;

/// <summary>Banks, the chart of accounts, base-info lookups, goods and stores. Year 1481 and type ids 81.. are this file's own.</summary>
[Collection("api")]
public class LookupsTests(ApiFactory api)
{
    /// <summary>
    /// Takes a signed-in client on every call and reads the response as a JSON envelope. It asserts
    /// succeeded is true, using the whole body as the failure message, and returns only the data
    /// member.
    /// </summary>
    private async Task<JsonElement> Get(string url)
    {
        var body = await (await api.SignedInClient()).GetFromJsonAsync<JsonElement>(url);
        Assert.True(body.GetProperty("succeeded").GetBoolean(), body.ToString());
        return body.GetProperty("data");
    }

    /// <summary>
    /// Reads one string property from each element of a JSON array and keeps nulls in place. It
    /// throws if an element has no such property.
    /// </summary>
    private static List<string?> Strings(JsonElement list, string name) => list.EnumerateArray().Select(e => e.GetProperty(name).GetString()).ToList();

    [Fact]
    public async Task GetBanksListQuery_lists_the_bank_accounts_of_the_year()
    {
        // Seeded on its own first, so its generated PkfBank is known before the three accounts
        // that point to it are built.
        var bank = new GenBank { Bank = "بانک آزمون حساب", BankCode = "981", RowPrint = 1 };
        await api.Seed(bank);
        // Two accounts belong to 1481 and one to 1482. Only the first two may come back, which
        // proves the year filter.
        await api.Seed(new CasBank { FkfBank = bank.PkfBank, FkfTreater = 8101, AccountName = "جاری 1", AccYear = 1481, Mandeh = 2500 },
            new CasBank { FkfBank = bank.PkfBank, FkfTreater = 8102, AccountName = "سپرده 2", AccYear = 1481, Mandeh = 40 },
            new CasBank { FkfBank = bank.PkfBank, FkfTreater = 8103, AccountName = "سال دیگر", AccYear = 1482 });

        var accounts = await Get("api/Banks/GetBanksList?accYear=1481");

        // Each title joins the bank name and the account name with " - ". The list must hold
        // exactly these two titles, in this order.
        Assert.Equal(["بانک آزمون حساب - جاری 1", "بانک آزمون حساب - سپرده 2"], Strings(accounts, "title"));
        // pkfBankTreater carries the account's FkfTreater value (8101 here), not a generated key.
        Assert.Equal(8101, accounts[0].GetProperty("pkfBankTreater").GetInt32());
        Assert.Equal(2500, accounts[0].GetProperty("mandeh").GetInt64());
    }

    [Fact]
    public async Task GetGenBanksListQuery_lists_the_banks_in_print_order()
    {
        // Seeded out of RowPrint order, 902 before 901, so the order check below only passes if
        // the endpoint sorts by RowPrint.
        await api.Seed(new GenBank { Bank = "بانک دوم آزمون", BankCode = "982", RowPrint = 902 },
            new GenBank { Bank = "بانک اول آزمون", BankCode = "983", RowPrint = 901 });

        var banks = Strings(await Get("api/Banks/GetGenBanksList"), "bank");

        Assert.Contains("بانک اول آزمون", banks);
        // Only the relative order of the two is checked, because banks seeded by other tests share
        // the table.
        Assert.True(banks.IndexOf("بانک اول آزمون") < banks.IndexOf("بانک دوم آزمون"));
    }

    [Fact]
    public async Task KindTafziliQuery_lists_the_detail_kinds_of_the_year()
    {
        // The kind with code "02" is seeded before the one with "01". The expected list puts "01"
        // first, so the result must be sorted by code. The 1482 row must be dropped.
        await api.Seed(new AccKindTafzili { KindTafzili = "اشخاص", KindTafziliCode = "02", AccYear = 1481, KindTafziliEn = "Persons" },
            new AccKindTafzili { KindTafzili = "پروژه", KindTafziliCode = "01", AccYear = 1481 },
            new AccKindTafzili { KindTafzili = "سال دیگر", KindTafziliCode = "01", AccYear = 1482 });

        var kinds = await Get("api/Accountings/KindTafzili?accYearId=1481");

        Assert.Equal(["پروژه", "اشخاص"], Strings(kinds, "kindTafzili"));
        // Index 1 is the "02" kind after sorting, the only one seeded with an English name.
        Assert.Equal("Persons", kinds[1].GetProperty("kindTafziliEn").GetString());
    }

    [Fact]
    public async Task MoeinQuery_lists_the_moeins_of_the_year_under_their_kol()
    {
        // Seeded first so its generated PkfKol can be written into both moeins.
        var kol = new AccKol { KolCode = "11", KolName = "دارایی جاری", GroupCode = "1", AccYear = 1481 };
        await api.Seed(kol);
        await api.Seed(new AccMoein { MoeinCode = "03", MoeinName = "دریافتنی", FkfKol = kol.PkfKol, AccYear = 1481 },
            new AccMoein { MoeinCode = "09", MoeinName = "سال دیگر", FkfKol = kol.PkfKol, AccYear = 1482 });

        // Assert.Single both proves that the 1482 moein is filtered out and hands back the one
        // remaining element.
        var moein = Assert.Single((await Get("api/Accountings/Moein?accYearId=1481")).EnumerateArray());

        // The code joins the kol code and the moein code: "11" followed by "03" gives "1103".
        // kolName and groupCode are copied from the parent kol.
        Assert.Equal("1103", moein.GetProperty("code").GetString());
        Assert.Equal("دارایی جاری", moein.GetProperty("kolName").GetString());
        Assert.Equal("1", moein.GetProperty("groupCode").GetString());
        Assert.Equal(kol.PkfKol, moein.GetProperty("fkfKol").GetInt32());
    }

    [Fact]
    public async Task PayTblBaseInfoGetQuery_lists_the_active_values_of_the_type()
    {
        // Type 81 has two active values and one inactive one, and type 82 is a different type.
        // Only the two active values of type 81 may come back, in this order.
        await api.Seed(new PayTblBaseInfo { FldTitle = "نقد", FkType = 81, IsActive = true },
            new PayTblBaseInfo { FldTitle = "چک", FkType = 81, IsActive = true },
            new PayTblBaseInfo { FldTitle = "کنار گذاشته", FkType = 81, IsActive = false },
            new PayTblBaseInfo { FldTitle = "نوع دیگر", FkType = 82, IsActive = true });

        Assert.Equal(["نقد", "چک"], Strings(await Get("api/PayTblBaseInfos/PayTblBaseInfoGet?typeId=81"), "title"));
    }

    [Fact]
    public async Task ContactTypeQuery_lists_the_legal_and_real_types()
    {
        // Checked with Contains below, since this table may already hold rows from other tests.
        await api.Seed(new GenTreaterLrtype { TreaterLrtype = "حقیقی آزمون" }, new GenTreaterLrtype { TreaterLrtype = "حقوقی آزمون" });

        var titles = Strings(await Get("api/PayTblBaseInfos/ContactType"), "title");

        Assert.Contains("حقیقی آزمون", titles);
        Assert.Contains("حقوقی آزمون", titles);
    }

    [Fact]
    public async Task ContactPrefixeQuery_lists_the_title_prefixes()
    {
        // Kept in a variable so its generated PkfTitle can be matched against the id in the
        // response.
        var mister = new GenTitle { Title = "جناب آزمون" };
        await api.Seed(mister, new GenTitle { Title = "سرکار آزمون" });

        var prefixes = await Get("api/PayTblBaseInfos/ContactPrefixe");

        // Id and title are tested on the same element, which a check of the titles alone would not
        // prove.
        Assert.Contains(prefixes.EnumerateArray(), p => p.GetProperty("id").GetInt32() == mister.PkfTitle && p.GetProperty("title").GetString() == "جناب آزمون");
        Assert.Contains("سرکار آزمون", Strings(prefixes, "title"));
    }

    [Fact]
    public async Task PartGetQuery_lists_the_parts()
    {
        // Kept so its generated PartID can be paired with its title in the response.
        var sales = new Part { PartTitle = "واحد فروش آزمون" };
        await api.Seed(sales, new Part { PartTitle = "واحد مالی آزمون" });

        var parts = await Get("api/Parts/PartGet");

        Assert.Contains(parts.EnumerateArray(), p => p.GetProperty("id").GetInt32() == sales.PartID && p.GetProperty("title").GetString() == "واحد فروش آزمون");
        Assert.Contains("واحد مالی آزمون", Strings(parts, "title"));
    }

    [Fact]
    public async Task SalGoodsGetShortQuery_lists_the_goods_of_the_year()
    {
        // Only the first good is seeded with group and material keys, so the fkfGoodsMatter value
        // read back below can only come from that row.
        await api.Seed(new SalGoods { GoodCode = "T81-1", GoodName = "ورق 2", FKFGroupGood1 = 1, FkfGoodsMatter = 2, AccYear = 1481 },
            new SalGoods { GoodCode = "T81-2", GoodName = "ورق 3", AccYear = 1481 },
            new SalGoods { GoodCode = "T82-1", GoodName = "سال دیگر", AccYear = 1482 });

        var goods = await Get("api/SalGoods/SalGoodsGetShort?accYear=1481");

        // Sorted before comparing, because the order of the returned goods is not part of this
        // check.
        Assert.Equal(["T81-1", "T81-2"], Strings(goods, "goodCode").Order());
        var first = goods.EnumerateArray().Single(g => g.GetProperty("goodCode").GetString() == "T81-1");
        Assert.Equal(2, first.GetProperty("fkfGoodsMatter").GetInt32());
    }

    [Fact]
    public async Task SalGoodsGetChildsGoodsQuery_gives_the_child_goods_of_each_parent_goods()
    {
        // Parents and children all use year 1483, apart from the 1481 and 1482 goods of the test
        // above.
        var sheet = new SalGoods { GoodCode = "P81-1", GoodName = "بسته ورق", AccYear = 1483 };
        var pipe = new SalGoods { GoodCode = "P81-2", GoodName = "بسته لوله", AccYear = 1483 };
        // Three child goods. The first two go under the sheet package and the last one under the
        // pipe package.
        var parts = new[] { "ورق 2", "ورق 3", "لوله 1" }.Select(n => new SalGoods { GoodCode = "C" + n, GoodName = n, AccYear = 1483 }).ToArray();
        // All five goods are saved in one call, so every good has its key before the package links
        // are built from those keys.
        await api.Seed([sheet, pipe, .. parts]);
        await api.Seed(new SalGoodsPackageDetail { FkfParentGoods = sheet.PkfGood, FkfGoods = parts[0].PkfGood },
            new SalGoodsPackageDetail { FkfParentGoods = sheet.PkfGood, FkfGoods = parts[1].PkfGood },
            new SalGoodsPackageDetail { FkfParentGoods = pipe.PkfGood, FkfGoods = parts[2].PkfGood });

        // Asks for pipe first, then the key 999999, which is meant to match no seeded good, then
        // sheet. The posted object has a single array property.
        var answer = await (await api.SignedInClient()).PostAsJsonAsync("api/SalGoods/SalGoodsGetChildsGoods",
            new { pkfParentGoods = new[] { pipe.PkfGood, 999999, sheet.PkfGood } });
        var goods = (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data");

        Assert.Equal("لوله 1", goods[0].GetProperty("goodsName").GetString());
        var keys = goods.EnumerateArray().Select(g => g.GetProperty("pkfSalGoods").GetInt32()).ToList();
        // The first child must be the pipe's only child. The sheet's two children follow in either
        // order, so only the rest of the list is sorted before comparing.
        Assert.Equal([parts[2].PkfGood, parts[0].PkfGood, parts[1].PkfGood], keys.Take(1).Concat(keys.Skip(1).Order()));
    }

    [Fact]
    public async Task SalGoodsMatterGetQuery_lists_the_materials()
    {
        await api.Seed(new SalGoodsMatter { GoodsMatterCode = "M81", GoodsMatter = "فولاد آزمون" });

        // Found with Contains, since the materials table is not filtered by year and may hold
        // other rows.
        Assert.Contains("فولاد آزمون", Strings(await Get("api/SalGoodsMatters/SalGoodsMatterGet"), "goodsMatter"));
    }

    [Fact]
    public async Task SalGroupGood1GetQuery_lists_the_first_level_groups()
    {
        await api.Seed(new SalGroupGood1 { CodeGroup1 = "G1-81", GroupGood1 = "ورق آزمون", FkfGoodsMatter = 3 });

        Assert.Contains("ورق آزمون", Strings(await Get("api/SalGroupGoods1/SalGroupGood1Get"), "groupGood1"));
    }

    [Fact]
    public async Task SalGroupGood2GetQuery_lists_the_second_level_groups()
    {
        await api.Seed(new SalGroupGood2 { CodeGroup2 = "G2-81", GroupGood2 = "ورق سیاه آزمون", FkfGroupGood1 = 1 });

        Assert.Contains("ورق سیاه آزمون", Strings(await Get("api/SalGroupGoods2/SalGroupGood2Get"), "groupGood2"));
    }

    [Fact]
    public async Task SalGroupGood3GetQuery_lists_the_third_level_groups()
    {
        await api.Seed(new SalGroupGood3 { CodeGroup3 = "G3-81", GroupGood3 = "ضخامت آزمون", FkfGroupGood2 = 1 });

        Assert.Contains("ضخامت آزمون", Strings(await Get("api/SalGroupGoods3/SalGroupGood3Get"), "groupGood3"));
    }

    [Fact]
    public async Task SalPorterageGetQuery_titles_each_porterage_by_code_and_name()
    {
        await api.Seed(new SalPorterage { porterageCode = "P81", porterage = "کامیون آزمون" });

        // The title is the code, " - ", then the name, so "P81" and the seeded name give "P81 - "
        // followed by that name.
        Assert.Contains("P81 - کامیون آزمون", Strings(await Get("api/SalPorterages/SalPorterageGet"), "title"));
    }

    [Fact]
    public async Task SalStoreGetShortQuery_lists_the_stores_of_the_year()
    {
        await api.Seed(new SalStore { StoreCode = "S81-1", StoreName = "انبار مرکزی", FkfTafzili = 7, AccYear = 1481 },
            new SalStore { StoreCode = "S81-2", StoreName = "انبار دوم", AccYear = 1481 },
            new SalStore { StoreCode = "S82-1", StoreName = "سال دیگر", AccYear = 1482 });

        var stores = await Get("api/SalStore/SalStoreGetShort?accYear=1481");

        // Order-insensitive comparison of the two 1481 stores. The 1482 store must not appear.
        Assert.Equal(["S81-1", "S81-2"], Strings(stores, "storeCode").Order());
    }
}
