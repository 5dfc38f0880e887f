/*
 * Exercises party creation, the code, list and all-parties queries, and bank accounts over HTTP.
 * Party builds a create request with defaults (accounting type 3, no city, kind 1) and Create
 * posts it and parses the envelope, so each test varies only the field it is about. Because every
 * test signs in to a year of its own, list lengths and next codes count only that test's parties.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Tests;

/// <summary>Parties (treaters) and their bank accounts. Each test works in its own accounting year 149x.</summary>
[Collection("api")]
public class TreatersTests(ApiFactory api)
{
    private static async Task<JsonElement> Body(HttpResponseMessage answer) => await answer.Content.ReadFromJsonAsync<JsonElement>();

    /// <summary>
    /// A cityId of 0 means no city, which AllTreaters then shows as a null titleCity; economicCode
    /// is derived from the code.
    /// </summary>
    private static object Party(int accYear, string code, string name, string famile, int type = 3, int cityId = 0, int kindTafziliId = 1) => new
    {
        treaterCreateDto = new
        {
            code, name, famile, titleId = 1, categoryId = 1, accountTypeId = 2, accKindTafziliId = kindTafziliId, moeinId = 4,
            accYear, treaterTypeAccountingId = type, cityId, mobile = "0912", economicCode = "E-" + code
        }
    };

    private static async Task<JsonElement> Create(HttpClient client, object party)
        => await Body(await client.PostAsJsonAsync("api/Treater/TreaterCreate", party));

    [Fact]
    public async Task TreaterCreateCommand_stores_the_party_of_the_year()
    {
        // The title is seeded first so the party can point at a real title row and the list can
        // show its text.
        var client = await api.SignedInClient(accYear: 1491);
        var title = new GenTitle { Title = "جناب" };
        await api.Seed(title);

        var answer = await Create(client, new { treaterCreateDto = new { code = "7", name = "علی", famile = "رضایی", titleId = title.PkfTitle, categoryId = 1, accountTypeId = 2, accKindTafziliId = 1, accYear = 1491, treaterTypeAccountingId = 3 } });

        // Year 1491 holds only this party, so the first type 3 row is this party; fullName joins
        // name and famile with a space.
        var party = (await client.GetFromJsonAsync<JsonElement>("api/Treaters/Treater?treaterTypeAccountingId=3")).GetProperty("data")[0];
        Assert.Equal(answer.GetProperty("data").GetInt32(), party.GetProperty("pkfTreater").GetInt32());
        Assert.Equal(("علی رضایی", "7", "جناب", 2), (party.GetProperty("fullName").GetString(), party.GetProperty("treaterCode").GetString(),
            party.GetProperty("title").GetString(), party.GetProperty("type").GetInt32()));
    }

    /// <summary>
    /// Each case leaves out one required field: a blank code, a null famile, or kind 0.
    /// </summary>
    [Theory]
    [InlineData("", "علی", "رضایی", 1, "CodeIsRequired")]
    [InlineData("8", "علی", null, 1, "FamileIsRequired")]
    [InlineData("8", "علی", "رضایی", 0, "AccKindTafziliIdIsRequired")]
    public async Task TreaterCreateCommand_refuses_a_party_without_a_required_field(string code, string name, string? famile, int kindTafziliId, string message)
    {
        var client = await api.SignedInClient(accYear: 1492);

        // famile! only silences the nullable warning; null is still sent, which triggers
        // FamileIsRequired.
        var answer = await Create(client, Party(1492, code, name, famile!, kindTafziliId: kindTafziliId));

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal(message, answer.GetProperty("messages").GetString());
        // All three cases share year 1492, so an empty list shows that none of the refused parties
        // was stored.
        Assert.Equal(0, (await client.GetFromJsonAsync<JsonElement>("api/Treaters/AllTreaters")).GetProperty("data").GetArrayLength());
    }

    [Fact]
    public async Task TreaterCodeQuery_gives_the_next_code_of_the_type_and_year()
    {
        var client = await api.SignedInClient(accYear: 1493);
        string Url(int type) => $"api/Treaters/TreaterCode?accYearId=1493&treaterTypeAccountingId={type}";
        // With no parties in the year, the first code is 1.
        Assert.Equal("1", (await client.GetFromJsonAsync<JsonElement>(Url(3))).GetProperty("data").GetString());

        await Create(client, Party(1493, "41", "الف", "ب"));
        await Create(client, Party(1493, "9", "ج", "د"));
        // Codes compare as numbers, so 41 beats 9 (as text, 9 would win), and the type 5 party's
        // 500 does not count; the next type 3 code is therefore 42.
        await Create(client, Party(1493, "500", "ه", "و", type: 5));

        Assert.Equal("42", (await client.GetFromJsonAsync<JsonElement>(Url(3))).GetProperty("data").GetString());
    }

    [Fact]
    public async Task TreaterQuery_lists_the_parties_of_the_type_and_year_matching_the_filter()
    {
        var client = await api.SignedInClient(accYear: 1494);
        await Create(client, Party(1494, "1", "مریم", "احمدی"));
        await Create(client, Party(1494, "2", "حسن", "کریمی"));
        await Create(client, Party(1494, "3", "مریم", "نوری", type: 5));
        // A client signed in to 1495 creates a party with the same name in another year, which the
        // 1494 list must leave out.
        await Create(await api.SignedInClient(accYear: 1495), Party(1495, "1", "مریم", "سال دیگر"));

        async Task<List<string?>> Names(string query) => (await client.GetFromJsonAsync<JsonElement>("api/Treaters/Treater?" + query))
            .GetProperty("data").EnumerateArray().Select(t => t.GetProperty("fullName").GetString()).ToList();

        // Both the type 5 party and the other year's party are excluded, and the expected order is
        // the order of creation.
        Assert.Equal(["مریم احمدی", "حسن کریمی"], await Names("treaterTypeAccountingId=3"));
        // filterStr, escaped for the query string, keeps only the type 3 party whose name matches
        // it.
        Assert.Equal(["مریم احمدی"], await Names("treaterTypeAccountingId=3&filterStr=" + Uri.EscapeDataString("مریم")));
    }

    [Fact]
    public async Task AllTreatersQuery_lists_every_party_of_the_year_with_its_city_and_province()
    {
        var client = await api.SignedInClient(accYear: 1496);
        var state = new GenState { StateTitle = "فارس" };
        await api.Seed(state);
        var city = new GenCity { FkfState = state.PkfState, CodeCity = "071", TitleCity = "شیراز", TitleCityEn = "Shiraz" };
        await api.Seed(city);
        // One party has a city and the other, of type 5, has none; both appear because AllTreaters
        // spans every type of the year.
        await Create(client, Party(1496, "1", "رضا", "شیرازی", cityId: city.PkfCity));
        await Create(client, Party(1496, "2", "سارا", "بی شهر", type: 5));

        var parties = (await client.GetFromJsonAsync<JsonElement>("api/Treaters/AllTreaters")).GetProperty("data");

        Assert.Equal(2, parties.GetArrayLength());
        Assert.Equal(("رضا شیرازی", "شیراز", "فارس"), (parties[0].GetProperty("fullName").GetString(),
            parties[0].GetProperty("titleCity").GetString(), parties[0].GetProperty("stateTitle").GetString()));
        // The party without a city yields null for the city title, not an empty string.
        Assert.Equal(JsonValueKind.Null, parties[1].GetProperty("titleCity").ValueKind);
    }

    [Fact]
    public async Task CreateTreaterAccountNumberCommandDto_stores_a_bank_account_of_the_party()
    {
        var client = await api.SignedInClient(accYear: 1497);
        var pkfTreater = (await Create(client, Party(1497, "1", "کاوه", "آهنگر"))).GetProperty("data").GetInt32();

        // pkfBank 0 is accepted, so an account does not have to name a bank.
        var answer = await Body(await client.PostAsJsonAsync("api/TreaterAccountNumbers/CreateTreaterAccountNumber",
            new { pkfBank = 0, pkfTreater, iban = "IR01", cardNo = "6037", accountNO = "123" }));

        var accounts = (await client.GetFromJsonAsync<JsonElement>($"api/TreaterAccountNumbers/TreaterAccountNumber?fkfTreater={pkfTreater}")).GetProperty("data");
        Assert.Equal(answer.GetProperty("data").GetInt32(), Assert.Single(accounts.EnumerateArray()).GetProperty("id").GetInt32());
    }

    [Fact]
    public async Task TreaterAccountNumberQuery_titles_each_account_by_bank_and_numbers()
    {
        var client = await api.SignedInClient(accYear: 1498);
        var bank = new GenBank { Bank = "ملت", BankCode = "012" };
        await api.Seed(bank);
        var pkfTreater = (await Create(client, Party(1498, "1", "نیما", "یوشیج"))).GetProperty("data").GetInt32();
        // The third account belongs to a different treater key, so it must not be listed for this
        // party.
        foreach (var account in new object[] { new { pkfBank = bank.PkfBank, pkfTreater, iban = "IR12", cardNo = "6104", accountNO = "555" },
                     new { pkfBank = bank.PkfBank, pkfTreater, iban = "IR99", accountNO = "777" }, new { pkfBank = bank.PkfBank, pkfTreater = pkfTreater + 1000, accountNO = "1" } })
            await client.PostAsJsonAsync("api/TreaterAccountNumbers/CreateTreaterAccountNumber", account);

        var accounts = (await client.GetFromJsonAsync<JsonElement>($"api/TreaterAccountNumbers/TreaterAccountNumber?fkfTreater={pkfTreater}")).GetProperty("data");

        // A title joins bank, account number, card number and IBAN with " - " and skips a missing
        // card number; titles come in creation order.
        Assert.Equal(["ملت - 555 - 6104 - IR12", "ملت - 777 - IR99"], accounts.EnumerateArray().Select(a => a.GetProperty("title").GetString()));
    }
}
