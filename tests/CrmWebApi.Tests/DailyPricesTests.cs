/*
 * Integration tests for daily price lists, their lines and the Excel export and import, sent to
 * the api/CRMDailyPrices and api/CRMDailyPriceDetails endpoints. Static fields keep the goods,
 * stores and projects that the first Client() call seeds, along with a year counter, so each list
 * the tests create gets its own later period and a matching version. This matters because the
 * server refuses periods that overlap and versions already used. Line builds a line body by index
 * into the seeded arrays, so Client() must run before it. Replies are split into a key by Data or
 * an error list by Errors, and Stored and Lines read the saved rows through api.Read.
 */
using System.Globalization;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using General.Entity;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;

namespace CrmWebApi.Tests;

[Collection("api")]
public class DailyPricesTests(ApiFactory api)
{
    private const string Prices = "api/CRMDailyPrices/";

    // Goods, stores and projects of these tests, seeded once.
    private static SalGoods[] goods = [];
    private static SalStore[] stores = [];
    private static Treater[] projects = [];

    // Each new list gets a later period than every list made before it, far after today.
    private static int year = 1600;

    /// <summary>
    /// Increments year before building the pair. For example, with year at 1600 it gives
    /// ("1601/01/01", "1601/12/29") and leaves year at 1601.
    /// </summary>
    private static (string From, string To) NextPeriod() => ($"{++year}/01/01", $"{year}/12/29");

    private async Task<HttpClient> Client()
    {
        // An empty goods array means nothing has been seeded yet. The stores and projects are
        // seeded in the same call.
        if (goods.Length == 0)
        {
            goods = [new() { GoodCode = "DPG1", GoodName = "Cement", AccYear = 1403 }, new() { GoodCode = "DPG2", GoodName = "Rebar", AccYear = 1403 }];
            stores = [new() { StoreCode = "DPS1", StoreName = "Main store", AccYear = 1403 }, new() { StoreCode = "DPS2", StoreName = "North store", AccYear = 1403 }];
            projects = [new() { treaterCode = "DPP1", fullName = "Tower", accYear = 1403 }, new() { treaterCode = "DPP2", fullName = "Bridge", accYear = 1403 }];
            // All six entities go in one seed call, and their keys are then read from these
            // objects by Line and by the assertions.
            await api.Seed([.. goods, .. stores, .. projects]);
        }
        return await api.SignedInClient();
    }

    /// <summary>
    /// The defaults give a valid line. Tests pass a fee1 or salable of 0 to trigger the matching
    /// validation errors.
    /// </summary>
    private static object Line(int good, int store, int project, int fee1 = 1000, int salable = 50) => new
    {
        fkfGood = goods[good].PkfGood, fkfStore = stores[store].PkfStore, fkfProject = projects[project].pkfTreater,
        usance = 30, salableInventory = salable, fee1, fee2 = 900, discount1 = 5, description = "",
        validityDateInventoryStart = "1403/01/01", validityDateInventoryEnd = "1403/06/31"
    };

    private static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object? body = null)
    {
        // A null body sends no content at all, instead of a JSON null.
        var answer = await client.SendAsync(new HttpRequestMessage(method, url) { Content = body is null ? null : JsonContent.Create(body) });
        return await answer.Content.ReadFromJsonAsync<JsonElement>();
    }

    private static string[] Errors(JsonElement body)
    {
        // Asserts that the request failed before returning its errorList strings, so callers
        // compare messages only.
        Assert.False(body.GetProperty("succeeded").GetBoolean());
        return body.GetProperty("errorList").EnumerateArray().Select(e => e.GetString()!).ToArray();
    }

    private static int Data(JsonElement body)
    {
        // The whole body is passed as the assertion message, so a failure shows the server's
        // errors.
        Assert.True(body.GetProperty("succeeded").GetBoolean(), body.ToString());
        return body.GetProperty("data").GetInt32();
    }

    private static async Task<int> CreateList(HttpClient client, params object[] lines)
    {
        var (from, to) = NextPeriod();
        // The version is "DP-" followed by the same year as the period. For example, a list for
        // 1603 gets version DP-1603 and runs from 1603/01/01 08:00 to 1603/12/29 18:00.
        return Data(await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPrice", new
        {
            version = "DP-" + year, validityFromDate = from, validityFromTime = "08:00", validityToDate = to, validityToTime = "18:00",
            createCrmDailyPriceDetailCommandDtos = lines
        }));
    }

    private Task<CRMDailyPrice?> Stored(int id)
        => api.Read(db => db.Set<CRMDailyPrice>().Include(p => p.CRMDailyPriceDetails.OrderBy(d => d.PkfCRMDailyPriceDetail))
            .FirstOrDefaultAsync(p => p.PkfCRMDailyPrice == id));

    private async Task<CRMDailyPriceDetail[]> Lines(int id) => (await Stored(id))!.CRMDailyPriceDetails.ToArray();

    private static async Task<int> Duplicate(HttpClient client, int id)
        => Data(await Send(client, HttpMethod.Post, Prices + "CreateDuplicateDailyPrice", new { pkfDailyPrice = id }));

    private static object Period(int id, string version, string fromDate, string fromTime, string toDate, string toTime) => new
    {
        pkfCRMDailyPrice = id, version, validityFromDate = fromDate, validityFromTime = fromTime, validityToDate = toDate, validityToTime = toTime
    };

    private static string Persian(DateTime time)
    {
        var calendar = new PersianCalendar();
        // Formats a DateTime as a zero-padded Persian date, year/month/day, which the server's
        // date fields are compared against.
        return $"{calendar.GetYear(time):0000}/{calendar.GetMonth(time):00}/{calendar.GetDayOfMonth(time):00}";
    }

    // A list in effect from this minute until tomorrow, made once: a duplicate given that period.
    private static int currentList;

    private async Task<int> CurrentList(HttpClient client)
    {
        if (currentList != 0)
            return currentList;
        // The source list is a throwaway made only to be copied. The copy has no period, so the
        // update below can give it one without clashing with its source.
        var id = await Duplicate(client, await CreateList(client, Line(0, 0, 0)));
        // Up to three updates are tried, each with a fresh DateTime.Now, and the first that
        // succeeds fixes the id for all later calls.
        for (var attempt = 0; currentList == 0 && attempt < 3; attempt++)
        {
            var now = DateTime.Now;
            var update = await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice",
                Period(id, "DP-now", Persian(now), now.ToString("HH:mm"), Persian(now.AddDays(1)), "23:59"));
            if (update.GetProperty("succeeded").GetBoolean())
                currentList = id;
        }
        Assert.NotEqual(0, currentList);
        return currentList;
    }

    [Fact]
    public async Task CreateFirstCRMDailyPriceCommandDto_creates_a_bare_list_of_the_year()
    {
        var client = await Client();
        var id = Data(await Send(client, HttpMethod.Post, Prices + "CreateFirstCRMDailyPrice",
            new { version = "", validityFromDate = "", validityFromTime = "", validityToDate = "", validityToTime = "" }));

        var list = (await Stored(id))!;
        // The list is stored under accounting year 1403 with the empty version and no lines, even
        // though every field was sent empty.
        Assert.Equal((1403, "", 0), (list.AccYear, list.Version, list.CRMDailyPriceDetails.Count));
    }

    [Fact]
    public async Task CreateCRMDailyPriceCommandDto_creates_a_list_with_its_lines()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0, fee1: 1200), Line(1, 1, 1));

        var lines = await Lines(id);
        Assert.Equal([(goods[0].PkfGood, 1200), (goods[1].PkfGood, 1000)], lines.Select(l => (l.FkfGood, l.Fee1)));
    }

    [Fact]
    public async Task CreateCRMDailyPriceCommandDto_reports_missing_fields_and_overlapping_periods()
    {
        var client = await Client();
        // One request with an empty version and a zero fee reports both errors together.
        var missing = await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPrice", new
        {
            version = "", validityFromDate = "1700/01/01", validityFromTime = "08:00", validityToDate = "1700/02/01", validityToTime = "08:00",
            createCrmDailyPriceDetailCommandDtos = new[] { Line(0, 0, 0, fee1: 0) }
        });
        Assert.Contains("نسخه الزامی است", Errors(missing));
        Assert.Contains("مبلغ واحد اصلی باید بزرگتر از صفر باشد", Errors(missing));

        // A list with no lines takes the next year. The second request then runs from the middle
        // of that year into the next one and so overlaps it.
        await CreateList(client);
        var overlapping = await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPrice", new
        {
            version = "DP-overlap", validityFromDate = $"{year}/06/01", validityFromTime = "08:00", validityToDate = $"{year + 1}/01/01",
            validityToTime = "08:00", createCrmDailyPriceDetailCommandDtos = Array.Empty<object>()
        });
        Assert.Contains(Errors(overlapping), e => e.Contains("تداخل دارد"));
    }

    [Fact]
    public async Task CreateCRMDailyPriceDetailCommandDto_adds_a_line_once()
    {
        var client = await Client();
        var id = await CreateList(client);
        var line = Line(0, 1, 0);
        var lineId = Data(await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPriceDetail", WithList(line, id)));

        Assert.Equal(lineId, (await Lines(id)).Single().PkfCRMDailyPriceDetail);
        // Sending the same good, store and project to the same list a second time is refused as a
        // repeated row.
        Assert.Equal(["این ردیف در لیست قیمت روزانه قبلا ثبت شده است"],
            Errors(await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPriceDetail", WithList(line, id))));
        Assert.Equal(["حداکثر موجودی در انبار باید بزرگتر از صفر باشد"],
            Errors(await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPriceDetail", WithList(Line(1, 1, 0, salable: 0), id))));
    }

    private static Dictionary<string, object?> WithList(object line, int id, string key = "fkfCRMDailyPrice")
    {
        // The line object is serialized to JSON, and its properties become a dictionary of
        // JsonElement values that serialize back unchanged. The key field is then added or
        // replaced. For example, with key "pkfCRMDailyPriceDetail" the same body updates an
        // existing line.
        var values = JsonSerializer.SerializeToElement(line).EnumerateObject().ToDictionary(p => p.Name, p => (object?)p.Value);
        values[key] = id;
        return values;
    }

    [Fact]
    public async Task UpdateCRMDailyPriceDetailCommandDto_changes_a_line()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0));
        var lineId = (await Lines(id))[0].PkfCRMDailyPriceDetail;

        // The update replaces the good, store, project and fee of the line and returns the line's
        // key.
        Assert.Equal(lineId, Data(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPriceDetail",
            WithList(Line(1, 1, 1, fee1: 2500), lineId, "pkfCRMDailyPriceDetail"))));
        var line = (await Lines(id)).Single();
        Assert.Equal((goods[1].PkfGood, 2500), (line.FkfGood, line.Fee1));

        Assert.Equal(["جزئیات لیست قیمت تعریف نشده است"], Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPriceDetail",
            WithList(Line(1, 1, 1), 0, "pkfCRMDailyPriceDetail"))));
    }

    [Fact]
    public async Task UpdateCRMDailyPriceCommandDto_sets_version_and_period()
    {
        var client = await Client();
        // A duplicate has no version or period, so giving it the next year's period and a new
        // version clashes with no other list.
        var id = await Duplicate(client, await CreateList(client));
        var (from, to) = NextPeriod();

        Assert.Equal(id, Data(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice", Period(id, "DP-upd", from, "09:00", to, "17:00"))));
        var list = (await Stored(id))!;
        Assert.Equal(("DP-upd", from, "17:00"), (list.Version, list.ValidityFromDate, list.ValidityToTime));

        Assert.Equal(["تاریخ و زمان پایان باید بزرگتر از تاریخ و زمان شروع باشد"],
            Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice", Period(id, "DP-upd", to, "09:00", from, "17:00"))));
        // "DP-" with year - 1 is the version CreateList gave the source list, so reusing it is
        // refused.
        Assert.Equal(["نسخه قبلا ثبت شده است"],
            Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice", Period(id, "DP-" + (year - 1), from, "09:00", to, "17:00"))));
        // A period holding the whole of another list's period.
        Assert.Equal([$"تاریخ پایان با لیست قیمت نسخه DP-{year - 1} تداخل دارد"], Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice",
            Period(id, "DP-upd", $"{year - 1}/01/01", "07:00", $"{year - 1}/12/29", "19:00"))));
        // Key 987654 matches no list, and the 1599 period lies before every period the counter
        // hands out.
        Assert.Equal(["لیست قیمت روزانه یافت نشد"],
            Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice", Period(987654, "DP-none", "1599/01/01", "08:00", "1599/02/01", "08:00"))));
    }

    [Fact]
    public async Task CreateDuplicateDailyPriceCommandDto_copies_a_list_with_its_lines_and_no_period()
    {
        var client = await Client();
        var source = await CreateList(client, Line(0, 0, 0), Line(1, 0, 1));

        var copy = (await Stored(await Duplicate(client, source)))!;
        // The copy keeps none of the source's version or start date, but it does keep its lines in
        // the same order.
        Assert.Equal(("", ""), (copy.Version, copy.ValidityFromDate));
        Assert.Equal([goods[0].PkfGood, goods[1].PkfGood], copy.CRMDailyPriceDetails.Select(l => l.FkfGood));
    }

    [Fact]
    public async Task EndCRMDailyPriceCommand_ends_a_list_now_but_not_an_ended_one()
    {
        var client = await Client();
        var id = await CreateList(client);

        Assert.True((await Send(client, HttpMethod.Put, Prices + "EndCRMDailyPrice", new { pkfCRMDailyPrice = id })).GetProperty("succeeded").GetBoolean());
        // Ending the list moves its end date to today's Persian date.
        Assert.Equal(Persian(DateTime.Now), (await Stored(id))!.ValidityToDate);

        var bare = await Duplicate(client, id);
        // A fresh duplicate has no end date, and ending it is refused with the end-after-now
        // message.
        Assert.Equal(["تاریخ و زمان پایان باید بزرگتر از تاریخ و زمان جاری باشد"],
            Errors(await Send(client, HttpMethod.Put, Prices + "EndCRMDailyPrice", new { pkfCRMDailyPrice = bare })));
    }

    [Fact]
    public async Task ExtendLatestCommand_moves_the_end_of_the_newest_list()
    {
        var client = await Client();
        var id = await CreateList(client);

        // No list key is sent. The list just created has the highest year so far and so counts as
        // the newest, and its end moves to the given date and time.
        Assert.True((await Send(client, HttpMethod.Put, Prices + "ExtendLatest", new { toDate = $"{year}/12/30", toTime = "23:00" })).GetProperty("succeeded").GetBoolean());
        var list = (await Stored(id))!;
        Assert.Equal(($"{year}/12/30", "23:00"), (list.ValidityToDate, list.ValidityToTime));

        Assert.Equal(["تاریخ و زمان پایان باید بزرگتر از تاریخ و زمان جاری باشد"],
            Errors(await Send(client, HttpMethod.Put, Prices + "ExtendLatest", new { toDate = "1400/01/01", toTime = "10:00" })));
    }

    [Fact]
    public async Task DeleteIfNotHasProformaCommand_deletes_a_list_with_its_lines()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0));

        Assert.True((await Send(client, HttpMethod.Delete, Prices + "DeleteIfNotHasProforma", new { pkfCRMDailyPrice = id })).GetProperty("succeeded").GetBoolean());
        Assert.Null(await Stored(id));
        // After the delete a second request finds no list and reports it as not found.
        Assert.Equal(["لیست قیمت روزانه یافت نشد"], Errors(await Send(client, HttpMethod.Delete, Prices + "DeleteIfNotHasProforma", new { pkfCRMDailyPrice = id })));
    }

    [Fact]
    public async Task DeleteDetailIfNotHasProformaCommand_deletes_a_line()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0), Line(1, 1, 1));
        var lineId = (await Lines(id))[0].PkfCRMDailyPriceDetail;

        var delete = new { pkfCRMDailyPriceDetail = lineId };
        Assert.True((await Send(client, HttpMethod.Delete, "api/CRMDailyPriceDetails/DeleteDetailIfNotHasProforma", delete)).GetProperty("succeeded").GetBoolean());
        // The first line is gone and only the second good remains.
        Assert.Equal(goods[1].PkfGood, (await Lines(id)).Single().FkfGood);
        // A line that no longer exists is reported with the same not-found text as a missing list.
        Assert.Equal(["لیست قیمت روزانه یافت نشد"], Errors(await Send(client, HttpMethod.Delete, "api/CRMDailyPriceDetails/DeleteDetailIfNotHasProforma", delete)));
    }

    [Fact]
    public async Task A_list_that_a_proforma_uses_is_refused_for_change_and_delete()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0));
        var lineId = (await Lines(id))[0].PkfCRMDailyPriceDetail;
        // The proforma points at the list and uses the same good, store and project as its only
        // line. Its key, set by seeding, appears in every refusal message.
        var proforma = new SalProforma
        {
            AccYear = 1403, FkfCRMDailyPrice = id, FkfGoods = goods[0].PkfGood, FkfStore = stores[0].PkfStore, FkfProject = projects[0].pkfTreater
        };
        await api.Seed(proforma);
        var used = $"لیست قیمت روزانه در پیش فاکتور شماره {proforma.pkfProforma} استفاده شده است";

        Assert.Equal([used], Errors(await Send(client, HttpMethod.Delete, Prices + "DeleteIfNotHasProforma", new { pkfCRMDailyPrice = id })));
        Assert.Equal([used], Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPrice", Period(id, "DP-used", "1700/01/01", "08:00", "1700/02/01", "08:00"))));
        // Changing only the fee of the used line is refused in the same way as changing every
        // field of it.
        Assert.Equal(["ردیف " + used], Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPriceDetail",
            WithList(Line(0, 0, 0, fee1: 5), lineId, "pkfCRMDailyPriceDetail"))));
        Assert.Equal(["ردیف " + used], Errors(await Send(client, HttpMethod.Put, Prices + "UpdateCRMDailyPriceDetail",
            WithList(Line(1, 1, 1), lineId, "pkfCRMDailyPriceDetail"))));
        Assert.Equal(["ردیف لیست قیمت روزانه در ردیف های پیش فاکتور استفاده شده است"],
            Errors(await Send(client, HttpMethod.Delete, "api/CRMDailyPriceDetails/DeleteDetailIfNotHasProforma", new { pkfCRMDailyPriceDetail = lineId })));
    }

    [Fact]
    public async Task CreateDuplicateDailyPriceCommandDto_without_a_list_copies_the_list_in_effect_now()
    {
        var client = await Client();
        var id = await CurrentList(client);
        // A line given no list goes to the current one.
        var lineId = Data(await Send(client, HttpMethod.Post, Prices + "CreateCRMDailyPriceDetail", Line(1, 1, 1)));
        Assert.Contains(await Lines(id), l => l.PkfCRMDailyPriceDetail == lineId);

        var copy = await Lines(await Duplicate(client, 0));
        // A key of 0 copies the list in effect now; its lines are compared by good and store in
        // key order.
        Assert.Equal((await Lines(id)).Select(l => (l.FkfGood, l.FkfStore)), copy.Select(l => (l.FkfGood, l.FkfStore)));
    }

    private static async Task<List<object?[]>> Export(HttpClient client, int id)
    {
        var answer = await client.PostAsJsonAsync(Prices + "CreateExcelFileFromCRMDailyPriceDetail", new { pkfCRMDailyPrice = id });
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", answer.Content.Headers.ContentType?.MediaType);
        var file = new MemoryStream(await answer.Content.ReadAsByteArrayAsync());
        // Reading without a header row keeps the column titles as row 0. Each row becomes an array
        // of cell values in column order.
        return file.Query(useHeaderRow: false, excelType: ExcelType.XLSX).Cast<IDictionary<string, object?>>().Select(r => r.Values.ToArray()).ToList();
    }

    [Fact]
    public async Task CreateExcelFileFromCRMDailyPriceDetailCommandDto_exports_the_lines_to_xlsx()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0, fee1: 1300));

        var rows = await Export(client, id);
        Assert.Equal("کد_کالا", rows[0][0]);
        // The first seven cells are the good, store and project codes, usance, an empty cell, the
        // salable amount and fee1. Each is compared as text, with empty cells turned into "".
        Assert.Equal(["DPG1", "DPS1", "DPP1", "30", "", "50", "1300"], rows[1].Take(7).Select(c => c?.ToString() ?? ""));
        Assert.Equal("Tower", rows[1][14]);

        // A list with no lines is refused as not defined, while key 0 is refused as not found.
        var empty = await Send(client, HttpMethod.Post, Prices + "CreateExcelFileFromCRMDailyPriceDetail", new { pkfCRMDailyPrice = await CreateList(client) });
        Assert.Equal(["لیست قیمت روزانه تعریف نشده است"], Errors(empty));
        Assert.Equal(["لیست قیمت روزانه یافت نشد"], Errors(await Send(client, HttpMethod.Post, Prices + "CreateExcelFileFromCRMDailyPriceDetail", new { pkfCRMDailyPrice = 0 })));
    }

    private static async Task<JsonElement> Import(HttpClient client, int id, IEnumerable<object?[]> rows)
    {
        var file = new MemoryStream();
        // Each cell is keyed by a column letter built from 'A' plus its index. For example, index
        // 6 becomes "G". With no header printed, row 0 of the list is the first row of the sheet.
        await file.SaveAsAsync(rows.Select(r => r.Select((c, i) => (Key: ((char)('A' + i)).ToString(), c)).ToDictionary(p => p.Key, p => p.c)),
            printHeader: false, excelType: ExcelType.XLSX);
        // The list key and the file are sent as multipart form fields named pkfDailyPrice and
        // file.
        var form = new MultipartFormDataContent { { new StringContent(id.ToString()), "pkfDailyPrice" } };
        var content = new ByteArrayContent(file.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
        form.Add(content, "file", $"{id}.xlsx");
        return await (await client.PostAsync(Prices + "CreateCRMDailyPriceDetailFromExcel", form)).Content.ReadFromJsonAsync<JsonElement>();
    }

    [Fact]
    public async Task CreateCRMDailyPriceDetailFromExcelCommandDto_updates_and_adds_the_rows_of_an_edited_export()
    {
        var client = await Client();
        var id = await CreateList(client, Line(0, 0, 0));
        var rows = await Export(client, id);
        // Cell 6 is fee1, so the exported line comes back with a new price. The appended row adds
        // a line for the second good, store and project.
        rows[1][6] = 1800;
        rows.Add(["DPG2", "DPS2", "DPP2", "10", "", "40", "700", "", "", "", "1403/02/01", "1403/03/01", "", "", ""]);

        Assert.True((await Import(client, id, rows)).GetProperty("succeeded").GetBoolean());
        // The import updates the existing line in place and adds the new one after it, in key
        // order.
        Assert.Equal([(goods[0].PkfGood, 1800), (goods[1].PkfGood, 700)], (await Lines(id)).Select(l => (l.FkfGood, l.Fee1)));
    }

    [Fact]
    public async Task CreateCRMDailyPriceDetailFromExcelCommandDto_reports_an_unknown_goods_code_a_row_it_cannot_save_and_a_list_that_is_not_the_newest()
    {
        var client = await Client();
        var older = await CreateList(client);
        var id = await CreateList(client);
        // The header row of twelve "title" cells is ignored, and the first data row uses a goods
        // code that does not exist.
        object?[] header = [.. Enumerable.Repeat("title", 12)], row = ["DP-NONE", "DPS1", "DPP1", "", "", "10", "100", "", "", "", "1403/01/01", "1403/02/01"];

        // An unknown code is reported with a good id of '0'.
        Assert.Equal(["شناسه کالای '0' شناسایی نشد."], Errors(await Import(client, id, [header, row])));
        Assert.Equal(["مبلغ واحد اصلی باید بزرگتر از صفر باشد"], Errors(await Import(client, id, [header, ["DPG1", "DPS1", "DPP1", "", "", "10", "0", "", "", "", "1403/01/01", "1403/02/01"]])));
        // The older list was created before id, so it is no longer the newest and the import into
        // it is refused.
        Assert.Contains(Errors(await Import(client, older, [header])), e => e.Contains("آخرین لیست قیمت روزانه نیست"));
        // None of the refused imports left a line behind on the newest list.
        Assert.Empty(await Lines(id));
    }
}
