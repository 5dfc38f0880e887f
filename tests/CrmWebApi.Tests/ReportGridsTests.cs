/*
 * Checks the Reports endpoints end to end against PostgreSQL. Each test first creates its own SQL
 * function, which returns four fixed payment rows filtered by a minimum amount. It then seeds a
 * form and a grid row naming that function, posts through a signed-in client and reads the "data"
 * member of the answer. SeedGrid must run before any request, because the endpoints find the grid
 * by its key and call the function it names. The built-in rows are: 1 is 100.5 cash, 2 is 200
 * cheque, 3 is 300 cash, 4 is 5 cheque. Every worked total below comes from these rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using Npgsql;

namespace CrmWebApi.Tests;

/// <summary>
/// The report grids (Features/Reports): a form grid row naming a procedure of the test's own, whose rows are payment
/// lines (the columns of SalProformaPayDetailDynamicGridDto) of at least the amount asked for.
/// </summary>
[Collection("api")]
public class ReportGridsTests(ApiFactory api)
{
    /// <summary>
    /// The row-type segment of the DynamicGrid and Search routes. A route naming a type that does
    /// not exist answers 404, as the unknown-type test shows.
    /// </summary>
    private const string RowType = "SalProformaPayDetailDynamicGridDto";

    /// <summary>Creates the procedure (named after the tag) and a form with a grid row naming it; gives the grid row.</summary>
    private async Task<GenFormGrid> SeedGrid(string tag, int? userId = null, GenForm? form = null, string rows = "")
    {
        // The function is created by raw SQL over a separate connection to the same database the
        // API uses, ApiFactory.Database.
        await using var connection = new NpgsqlConnection($"Host=127.0.0.1;Port=5432;Username=crm;Password=crm;Database={ApiFactory.Database}");
        await connection.OpenAsync();
        // "create or replace" keeps a rerun with the same tag from failing. VALUES names its
        // columns column1 to column4, so column4 is the amount compared with minamount. The rows
        // text is spliced into the list, so extra rows must begin with a comma, as ", (5, 'own',
        // 50, 500)" does.
        await new NpgsqlCommand($"""
            create or replace function grid_{tag}(minamount numeric)
            returns table(pkfsalproformapaydetail int, paytypevalue text, percentage int, amount numeric)
            language sql as $$
                select * from (values (1, 'cash', 10, 100.5), (2, 'cheque', 20, 200), (3, 'cash', 30, 300), (4, 'cheque', 40, 5){rows}) v
                where v.column4 >= minamount
            $$
            """, connection).ExecuteNonQueryAsync();
        // A caller passing a form gets a second grid on that existing form instead of a newly
        // seeded one.
        if (form is null)
            await api.Seed(form = new GenForm { FormName = tag });
        // A null UserId leaves the grid shared; a value ties it to that user, and
        // GetStimulsoftReport prefers such a grid.
        var grid = new GenFormGrid { FkfForm = form.PkfForm, GridName = tag, SpName = $"grid_{tag}", UserId = userId };
        await api.Seed(grid);
        return grid;
    }

    /// <summary>
    /// Eight hex digits of a new GUID behind a letter give a name that is unique per test and still
    /// a valid unquoted SQL identifier, so the grid_{tag} functions of different tests never
    /// collide.
    /// </summary>
    private static string Tag() => "t" + Guid.NewGuid().ToString("N")[..8];

    private async Task<HttpResponseMessage> Post(string url, object body)
        => await (await api.SignedInClient()).PostAsJsonAsync("api/Reports/" + url, body);

    /// <summary>
    /// Unwraps the response envelope so the asserts see only its "data" member.
    /// </summary>
    private async Task<JsonElement> Data(string url, object body)
        => (await (await Post(url, body)).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data");

    /// <summary>
    /// The default key is the camelCase DTO property. Results shaped by the procedure keep the
    /// function's lower-case column names, so those tests pass "pkfsalproformapaydetail".
    /// </summary>
    private static List<int> Ids(JsonElement rows, string key = "pkfSalProformaPayDetail")
        => rows.EnumerateArray().Select(r => r.GetProperty(key).GetInt32()).ToList();

    [Fact]
    public async Task DynamicGridQuery_filters_sorts_pages_and_sums_the_grids_rows()
    {
        var grid = await SeedGrid(Tag());

        // minamount 10 drops row 4, whose amount is 5. The "or" filter keeps the cash rows 1 and
        // 3, since no remaining row has a percentage of 40 or more. Sorting by amount descending
        // and taking one leaves row 3.
        var data = await Data($"DynamicGrid/{RowType}", new
        {
            formGridId = grid.PkfFormGrid, objParams = new { minamount = 10 }, tabId = "main", aggregates = Array.Empty<object>(),
            requestModel = new
            {
                skip = 0, take = 1, sort = new[] { new { field = "amount", dir = "desc" } },
                filter = new { logic = "or", filters = new[] { new { field = "payTypeValue", @operator = "eq", value = "cash" }, new { field = "percentage", @operator = "gte", value = "40" } } },
                aggregate = new[] { new { field = "amount", aggregate = "sum" } }
            }
        });

        // total counts the filtered rows before paging. The sum covers both of them, 100.5 + 300 =
        // 400.5, and not just the one row on the page.
        Assert.Equal(2, data.GetProperty("total").GetInt32());
        Assert.Equal([3], Ids(data.GetProperty("data")));
        Assert.Equal(400.5m, data.GetProperty("aggregates").GetProperty("amount").GetProperty("sum").GetDecimal());
    }

    [Fact]
    public async Task DynamicGridQuery_groups_the_rows_with_the_grids_own_aggregates()
    {
        var grid = await SeedGrid(Tag());

        // With minamount 0 all four rows qualify. The aggregate is given in the outer aggregates
        // list with aggType 0, not in requestModel, and it still comes back as a sum.
        var data = await Data($"DynamicGrid/{RowType}", new
        {
            formGridId = grid.PkfFormGrid, objParams = new { minamount = 0 }, tabId = "main",
            aggregates = new[] { new { fieldName = "amount", aggType = 0 } },
            requestModel = new { group = new[] { new { field = "payTypeValue", dir = "desc" } } }
        });

        var groups = data.GetProperty("data");
        // Grouping descending puts cheque before cash. The cheque group sums 200 + 5 = 205 over
        // rows 2 and 4, and the grand sum of all four rows is 605.5.
        Assert.Equal(["cheque", "cash"], groups.EnumerateArray().Select(g => g.GetProperty("value").GetString()));
        Assert.Equal(205m, groups[0].GetProperty("aggregates").GetProperty("amount").GetProperty("sum").GetDecimal());
        Assert.Equal([2, 4], Ids(groups[0].GetProperty("items")).Order());
        Assert.Equal(605.5m, data.GetProperty("aggregates").GetProperty("amount").GetProperty("sum").GetDecimal());
    }

    [Fact]
    public async Task DynamicGridQuery_keeps_a_tabs_rows_until_they_expire()
    {
        var grid = await SeedGrid(Tag());
        // The bodies differ only in minamount and the tab, so any difference in totals can only
        // come from what is kept per tab.
        object Request(int minamount, string tab) => new { formGridId = grid.PkfFormGrid, objParams = new { minamount }, tabId = tab, aggregates = Array.Empty<object>(), requestModel = new { } };

        await Data($"DynamicGrid/{RowType}", Request(250, "first"));
        // This uses the same tab "first" as the minamount 250 call, so the answer still holds only
        // row 3 although minamount 0 is asked. Tab "second" runs the function afresh and gets all
        // four rows.
        var cached = await Data($"DynamicGrid/{RowType}", Request(0, "first"));
        var fresh = await Data($"DynamicGrid/{RowType}", Request(0, "second"));

        Assert.Equal(1, cached.GetProperty("total").GetInt32());
        Assert.Equal(4, fresh.GetProperty("total").GetInt32());
    }

    [Fact]
    public async Task DynamicGridQuery_of_an_unknown_grid_or_row_type_finds_nothing()
    {
        // An unknown grid key gives a null data member, while an unknown row type gives 404
        // instead of an envelope.
        var data = await Data($"DynamicGrid/{RowType}", new { formGridId = int.MaxValue, tabId = "main", requestModel = new { } });
        var unknownType = await Post("DynamicGrid/NoSuchRow", new { formGridId = 1, tabId = "main", requestModel = new { } });

        Assert.Equal(JsonValueKind.Null, data.ValueKind);
        Assert.Equal(HttpStatusCode.NotFound, unknownType.StatusCode);
    }

    [Fact]
    public async Task SearchQuery_returns_the_procedures_rows_as_the_row_type()
    {
        var grid = await SeedGrid(Tag());

        // Search returns a bare array of rows with no total. minamount 150 keeps rows 2 and 3, and
        // Order() is applied because the row order is not asserted.
        var data = await Data($"Search/{RowType}", new { formGridId = grid.PkfFormGrid, objParams = new { minamount = 150 }, tabId = "main" });

        Assert.Equal([2, 3], Ids(data).Order());
        Assert.Equal([200m, 300m], data.EnumerateArray().Select(r => r.GetProperty("amount").GetDecimal()).Order());
    }

    [Fact]
    public async Task ReportGetQuery_runs_the_procedure_that_the_grid_row_names()
    {
        var grid = await SeedGrid(Tag());

        // ReportGet takes no tabId. minamount 10 leaves rows 1 to 3, ascending amount order is 1,
        // 2, 3, and skip 1 with take 1 gives row 2 while total stays 3.
        var data = await Data("ReportGet", new
        {
            formGridId = grid.PkfFormGrid, objParams = new { minamount = 10 },
            requestModel = new { skip = 1, take = 1, sort = new[] { new { field = "amount", dir = "asc" } } }
        });

        Assert.Equal(3, data.GetProperty("total").GetInt32());
        Assert.Equal([2], Ids(data.GetProperty("data"), "pkfsalproformapaydetail"));
        // A second call with minamount 150 counts 2, so the new parameter reaches the function
        // instead of the earlier result being reused.
        var other = await Data("ReportGet", new { formGridId = grid.PkfFormGrid, objParams = new { minamount = 150 }, requestModel = new { } });
        Assert.Equal(2, other.GetProperty("total").GetInt32());
    }

    [Fact]
    public async Task ReportGetQuery_of_an_unknown_grid_fails_with_not_found()
    {
        // The outcome is read from the envelope's succeeded flag and its messages string.
        var answer = await (await Post("ReportGet", new { formGridId = int.MaxValue, requestModel = new { } })).Content.ReadFromJsonAsync<JsonElement>();

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal("گزارش یافت نشد", answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task GetReportQuery_gives_the_grid_of_the_procedures_own_columns()
    {
        var grid = await SeedGrid(Tag());

        // The filter field is the function's own lower-case column. "contains as" matches "cash"
        // but not "cheque", so rows 1 and 3 remain and the sum is 100.5 + 300 = 400.5.
        var data = await Data("GetReport", new
        {
            formGridId = grid.PkfFormGrid, objParams = new { minamount = 10 }, aggregates = new[] { new { fieldName = "amount", aggType = 0 } },
            requestModel = new { filter = new { field = "paytypevalue", @operator = "contains", value = "as" } }
        });

        Assert.Equal(2, data.GetProperty("total").GetInt32());
        Assert.Equal(400.5m, data.GetProperty("aggregates").GetProperty("amount").GetProperty("sum").GetDecimal());
    }

    [Fact]
    public async Task GetStimulsoftReportQuery_prefers_the_users_own_grid_of_the_form()
    {
        var shared = await SeedGrid(Tag());
        // A form object carrying only the shared grid's form key makes SeedGrid add the second,
        // user-owned grid to that same form.
        var form = new GenForm { PkfForm = shared.FkfForm };
        // The user-owned function adds row 5, with amount 500 and type 'own', to the built-in
        // four.
        await SeedGrid(Tag(), userId: 1, form: form, rows: ", (5, 'own', 50, 500)");

        // At minamount 400 only row 5 qualifies, and only the user-owned function has it, so the
        // answer shows which grid was used. At 250 the same function gives rows 3 and 5.
        var data = await Data("GetStimulsoftReport", new { formId = form.PkfForm, objParams = new { minamount = 400 } });

        Assert.Equal([5], Ids(data, "pkfsalproformapaydetail"));
        Assert.Equal("own", data[0].GetProperty("paytypevalue").GetString());
        var other = await Data("GetStimulsoftReport", new { formId = form.PkfForm, objParams = new { minamount = 250 } });
        Assert.Equal([3, 5], Ids(other, "pkfsalproformapaydetail").Order());
    }
}
