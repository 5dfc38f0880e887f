/*
 * Drives the campaign endpoints over HTTP against the hosted program that the "api" collection
 * shares, so every test writes into the same database. Each test begins with Start, which seeds a
 * fresh campaign and signs in, and most then create a session through CreateSession and read it
 * back through Session. Rows from other tests stay in that database, so each session gets a random
 * phone from Phone. Company finds the session's company contact by that phone, and checks on
 * stored rows go straight to the database through the factory's Read.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;

namespace CrmWebApi.Tests;

[Collection("api")]
public class CampaignsTests(ApiFactory api)
{
    private const string Url = "api/CRMCamaignTreater/";

    [Fact]
    public async Task CRMCampaignSessionCreateCommand_registers_a_new_company_with_its_persons_numbers_and_files()
    {
        var (client, campaign) = await Start();
        var phone = Phone();

        var session = await CreateSession(client, campaign, phone);

        var data = await Session(client, session);
        Assert.Equal(campaign, data.GetProperty("fkfCampaign").GetInt32());
        Assert.Equal(phone, data.GetProperty("phoneNumber").GetString());
        Assert.Equal("info@alfa.ir", data.GetProperty("email").GetString());
        // Social keeps the order the session returns, so this expects type 16 before 17, as they
        // were sent.
        Assert.Equal(new[] { (16, "09121111111"), (17, "09122222222") }, Social(data));
        // Persons are keyed by family so the check does not depend on the order they come back in:
        // the sorted keys must be exactly the two families sent, and the second person's mobile
        // must come back even though that person was sent with an empty position.
        var persons = data.GetProperty("relatedPerson").EnumerateArray().ToDictionary(p => p.GetProperty("family").GetString()!, p => p.GetProperty("mobile").GetString());
        Assert.Equal(["احمدی", "رضایی"], persons.Keys.Order());
        Assert.Equal("09124444444", persons["احمدی"]);
    }

    [Fact]
    public async Task CRMCampaignSessionGetByIdQuery_gives_the_session_in_form_shape_with_its_files()
    {
        var (client, campaign) = await Start();
        var session = await CreateSession(client, campaign, Phone());

        var data = await Session(client, session);
        // The session was created as 1403/01/20 11:30, and only the date part is expected back.
        Assert.Equal("1403/01/20", data.GetProperty("createdDateTimeFa").GetString());
        // The description and the position sent in CreateSession come back joined by two bars.
        Assert.Equal("جلسه اول||مدیر عامل", data.GetProperty("description").GetString());
        Assert.Equal(1, data.GetProperty("currentUser").GetInt32());
        var file = Assert.Single(data.GetProperty("attachFile").EnumerateArray());
        // The file went in as the base64 of "hello" and must decode to the same text.
        Assert.Equal("hello", Encoding.UTF8.GetString(Convert.FromBase64String(file.GetProperty("fileData").GetString()!)));
        Assert.Equal(".txt", file.GetProperty("fileExtension").GetString());

        // Key 999999 is taken to match no session, so the answer carries an error text in
        // errorList instead of data.
        var missing = await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignSessionGetById?pkfCRMCampaignSession=999999");
        Assert.Contains("یافت نشد", missing.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task CRMCampaignSessionGetByIdQuery_gives_a_session_without_files_no_other_documents()
    {
        var (client, campaign) = await Start();
        // Only the campaign, date and company name are sent, so this session gets no files of its
        // own.
        var created = await client.PostAsJsonAsync(Url + "CRMCampaignSessionCreate", new { fkfCampaign = campaign, createdDateTimeFa = "1403/01/20 11:30", companyName = "شرکت بتا" });
        var session = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").GetInt32();
        // A general document with its own file is stored apart from any session, and
        // EnsureSuccessStatusCode makes sure it really exists before the empty check below.
        using var form = new MultipartFormDataContent { { new StringContent("قرارداد"), "documentType" }, { new ByteArrayContent("x"u8.ToArray()), "file", "a.txt" } };
        (await client.PostAsync("api/GenDocuments/GenDocumentCreate", form)).EnsureSuccessStatusCode();

        // That document's file must not show up among this session's attachments.
        Assert.Empty((await Session(client, session)).GetProperty("attachFile").EnumerateArray());
    }

    [Fact]
    public async Task CRMCampaignSessionGetByIdQuery_gives_a_known_persons_mobile_not_another_number()
    {
        var (client, campaign) = await Start();
        var phone = Phone();
        var session = await CreateSession(client, campaign, phone);
        // Appending the random phone keeps the family unique in the shared database, so the Single
        // below can find only this person.
        var family = "کریمی" + phone;
        // A contact with this name and family already exists and holds a different random value
        // under property 1.
        await api.Seed(new CRMContact { Name = "رضا", Family = family, IsActive = true, CRMContactPropertyValues = { new CRMContactPropertyValue { FkfProperty = 1, UserValue = Phone() } } });

        // The update names that known person with a new mobile.
        await CrmContactsTests.Send(client, HttpMethod.Put, Url + "CRMCampaignSessionUpdate", new
        {
            pkfCRMCampaignSession = session, editedDateTimeFa = "1403/01/25 09:00", companyName = "شرکت آلفا", phoneNumber = phone,
            relatedPerson = new[] { new { name = "رضا", family, mobile = "09126666666", position = "" } }
        });

        var persons = (await Session(client, session)).GetProperty("relatedPerson").EnumerateArray();
        // The session must show the mobile sent in the update, not the value stored on the seeded
        // contact.
        Assert.Equal("09126666666", persons.Single(p => p.GetProperty("family").GetString() == family).GetProperty("mobile").GetString());
    }

    [Fact]
    public async Task CRMCampaignSessionUpdateCommand_changes_the_company_and_adds_only_new_numbers_and_persons()
    {
        var (client, campaign) = await Start();
        var phone = Phone();
        var session = await CreateSession(client, campaign, phone);

        // The two numbers from the create call are sent again alongside one new number of type 17,
        // together with one new person.
        var answer = await CrmContactsTests.Send(client, HttpMethod.Put, Url + "CRMCampaignSessionUpdate", new
        {
            pkfCRMCampaignSession = session, editedDateTimeFa = "1403/01/25 09:00", position = "مدیر عامل", companyName = "شرکت آلفا نو",
            phoneNumber = phone, email = "sales@alfa.ir", webSite = "", address = "تهران", requestedService = "نصب", importanceDegree = 5, description = "جلسه دوم",
            mobileSocialMedia = new[] { new { socialMediaType = 16, mobile = "09121111111" }, new { socialMediaType = 17, mobile = "09122222222" }, new { socialMediaType = 17, mobile = "09125555555" } },
            relatedPerson = new[] { new { name = "رضا", family = "کریمی" + phone, mobile = "09126666666", position = "" } }
        });
        // The update answers with the session's own key.
        Assert.Equal(session, answer.GetProperty("data").GetInt32());

        var data = await Session(client, session);
        Assert.Equal("شرکت آلفا نو", data.GetProperty("companyName").GetString());
        Assert.Equal("sales@alfa.ir", data.GetProperty("email").GetString());
        Assert.Equal(5, data.GetProperty("importanceDegree").GetInt32());
        // Numbers of one type come in no set order.
        Assert.Equal(new[] { (16, "09121111111"), (17, "09122222222"), (17, "09125555555") }, Social(data).Order());
        // The two persons from the create call stay and the new one is added; likewise, the three
        // numbers above show that the two re-sent numbers were not stored twice.
        Assert.Equal(3, data.GetProperty("relatedPerson").GetArrayLength());
    }

    [Fact]
    public async Task CRMCampaignSessionUpdateCommand_refuses_a_missing_session()
    {
        var (client, _) = await Start();
        // Only the key is sent, and a key that matches no session makes the endpoint answer with
        // status 500 and an error text.
        var answer = await client.PutAsJsonAsync(Url + "CRMCampaignSessionUpdate", new { pkfCRMCampaignSession = 999_999 });
        Assert.Equal(HttpStatusCode.InternalServerError, answer.StatusCode);
        Assert.Contains("یافت نشد", (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task CreateExcelFileFromCRMDailyPriceDetailCommand_exports_the_sessions_as_an_xlsx_file()
    {
        var (client, campaign) = await Start();
        var phone = Phone();
        var session = await CreateSession(client, campaign, phone);

        // The campaign is new, so the export holds this test's one session only.
        var answer = await client.PostAsJsonAsync(Url + "CreateExcelFileFromCRMDailyPriceDetail", new { fkfCampaign = campaign });
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", answer.Content.Headers.ContentType!.MediaType);
        // With no header-row option, MiniExcel keys each cell by its column letter and returns the
        // sheet's header row as the first row, which is why one session gives two rows.
        var rows = MiniExcel.Query(await answer.Content.ReadAsStreamAsync(), excelType: ExcelType.XLSX).Cast<IDictionary<string, object>>().ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal("نام_شرکت", rows[0]["B"]);
        // Column A holds the session key as text, and columns B and C hold the company name and
        // the phone.
        Assert.Equal(new object[] { session.ToString(), "شرکت آلفا", phone }, new[] { rows[1]["A"], rows[1]["B"], rows[1]["C"] });
    }

    [Fact]
    public async Task CreateExcelFileFromCRMDailyPriceDetailCommand_refuses_a_campaign_key_of_zero()
    {
        var (client, _) = await Start();
        // A campaign key of zero gives an answer with succeeded false rather than a file.
        var answer = await (await client.PostAsJsonAsync(Url + "CreateExcelFileFromCRMDailyPriceDetail", new { fkfCampaign = 0 })).Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(answer.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task CRMCampaignGetAllQuery_lists_the_campaigns_with_their_session_counts()
    {
        var (client, campaign) = await Start();
        await CreateSession(client, campaign, Phone());

        var data = (await client.GetFromJsonAsync<JsonElement>(Url + "CRMCampaignGetAll")).GetProperty("data");
        // Campaigns from other tests are listed too, so the row is picked by this test's campaign
        // key.
        var row = data.EnumerateArray().Single(c => c.GetProperty("pkfCampaign").GetInt32() == campaign);
        Assert.Equal(1, row.GetProperty("crmCampaignSessionCount").GetInt32());
        // Start stored 1403/01/15 10:00, and the list shows only the date part.
        Assert.Equal("1403/01/15", row.GetProperty("startDateFa").GetString());
    }

    [Fact]
    public async Task CRMCampaignGetByIdQuery_maps_the_campaign_or_gives_no_data()
    {
        var (client, campaign) = await Start();
        await CreateSession(client, campaign, Phone());

        var data = (await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignGetById?pkfCampaign={campaign}")).GetProperty("data");
        Assert.Equal("کمپین نمایشگاه", data.GetProperty("title").GetString());
        Assert.Equal(1, data.GetProperty("crmCampaignSessionCount").GetInt32());
        // Key 0 matches no campaign and gives null data rather than an error.
        var none = await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignGetById?pkfCampaign=0");
        Assert.Equal(JsonValueKind.Null, none.GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task CRMCampaignSessionInformationStartQuery_gives_the_contacts_name_and_the_next_code()
    {
        var (client, campaign) = await Start();
        var session = await CreateSession(client, campaign, Phone());
        var company = await Company(client, session);

        var data = (await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignSessionInformationStart?pkfCRMCampaign={campaign}&pkfCRMContact={company}")).GetProperty("data");
        // The company was created with a name only, and the expected full name ends in a space.
        Assert.Equal("شرکت آلفا ", data.GetProperty("fullName").GetString());
        // The next code must be greater than the key of the session just made.
        Assert.True(data.GetProperty("code").GetInt32() > session);
        Assert.Equal(campaign, data.GetProperty("pkfCRMCampaign").GetInt32());
        // A contact key of 0 gives null data.
        var none = await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignSessionInformationStart?pkfCRMCampaign={campaign}&pkfCRMContact=0");
        Assert.Equal(JsonValueKind.Null, none.GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task CRMCampaignSessionDeleteCommand_deletes_the_session_once()
    {
        var (client, campaign) = await Start();
        var session = await CreateSession(client, campaign, Phone());

        // The delete answers true, and the row's absence is then checked directly in the database.
        var deleted = await CrmContactsTests.Send(client, HttpMethod.Delete, Url + "CRMCampaignSessionDelete", new { pkfCRMCampaignSession = session });
        Assert.True(deleted.GetProperty("data").GetBoolean());
        Assert.False(await api.Read(db => db.Set<CRMCampaignSession>().AnyAsync(s => s.PkfCRMCampaignSession == session)));

        // A second delete of the same key gives an error text instead of data.
        var again = await CrmContactsTests.Send(client, HttpMethod.Delete, Url + "CRMCampaignSessionDelete", new { pkfCRMCampaignSession = session });
        Assert.Contains("یافت نشد", again.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task CRMDeleteRelatedPersonCommand_removes_the_persons_relation_once()
    {
        var (client, campaign) = await Start();
        var session = await CreateSession(client, campaign, Phone());
        // The company's first relation leads to one of the two persons created with the session.
        var person = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetByContactId?pkfCRMContact={await Company(client, session)}"))
            .GetProperty("data")[0].GetProperty("fkfContactChild").GetInt32();

        // The first delete returns true and leaves one person on the session; a second delete of
        // the same person returns false rather than an error.
        Assert.True((await DeleteFor(client, "CRMDeleteRelatedPerson", person)).GetProperty("data").GetBoolean());
        Assert.Single((await Session(client, session)).GetProperty("relatedPerson").EnumerateArray());
        Assert.False((await DeleteFor(client, "CRMDeleteRelatedPerson", person)).GetProperty("data").GetBoolean());
    }

    [Fact]
    public async Task CRMDeleteMobileContactCommand_removes_the_companys_phone_once()
    {
        var (client, campaign) = await Start();
        var session = await CreateSession(client, campaign, Phone());
        var company = await Company(client, session);

        // Removing the company's phone empties the session's phoneNumber; a second call finds
        // nothing to remove and returns false.
        Assert.True((await DeleteFor(client, "CRMDeleteMobileContact", company)).GetProperty("data").GetBoolean());
        Assert.Equal("", (await Session(client, session)).GetProperty("phoneNumber").GetString());
        Assert.False((await DeleteFor(client, "CRMDeleteMobileContact", company)).GetProperty("data").GetBoolean());
    }

    /// <summary>A signed-in client and a new campaign.</summary>
    private async Task<(HttpClient, int)> Start()
    {
        await CrmReferenceData.EnsureAsync(api);
        var campaign = new CRMCampaign
        {
            Title = "کمپین نمایشگاه", StartDate = new DateTime(2024, 4, 3), StartDateFa = "1403/01/15 10:00",
            EndDate = new DateTime(2024, 5, 3), EndDateFa = "1403/02/14", IsActive = true
        };
        await api.Seed(campaign);
        // PkfCampaign is read after Seed has saved the campaign, once Entity Framework has filled
        // in the generated key.
        return (await api.SignedInClient(), campaign.PkfCampaign);
    }

    /// <summary>A session of a new company with two related persons (the second without a position), two social numbers and a file.</summary>
    private static async Task<int> CreateSession(HttpClient client, int campaign, string phone)
    {
        var answer = await client.PostAsJsonAsync(Url + "CRMCampaignSessionCreate", new
        {
            fkfCampaign = campaign, createdDateTimeFa = "1403/01/20 11:30", position = "مدیر عامل", companyName = "شرکت آلفا",
            phoneNumber = phone, email = "info@alfa.ir", webSite = "alfa.ir", address = "تهران", requestedService = "مشاوره", importanceDegree = 3, description = "جلسه اول",
            mobileSocialMedia = new[] { new { socialMediaType = 16, mobile = "09121111111" }, new { socialMediaType = 17, mobile = "09122222222" } },
            attachFile = new[] { new { fileName = "note", fileData = Convert.ToBase64String("hello"u8.ToArray()), fileExtension = ".txt" } },
            relatedPerson = new[]
            {
                new { name = "علی", family = "رضایی", mobile = "09123333333", position = "مدیر فروش" },
                new { name = "مریم", family = "احمدی", mobile = "09124444444", position = "" }
            }
        });
        // The answer's data holds the new session's key.
        return (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").GetInt32();
    }

    private static async Task<JsonElement> Session(HttpClient client, int session)
        => (await client.GetFromJsonAsync<JsonElement>($"{Url}CRMCampaignSessionGetById?pkfCRMCampaignSession={session}")).GetProperty("data");

    /// <summary>The session's company contact, found by its (unique) phone in the short contact list.</summary>
    private static async Task<int> Company(HttpClient client, int session)
    {
        var phone = (await Session(client, session)).GetProperty("phoneNumber").GetString();
        var list = await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetShortList?searchStr={phone}");
        // Takes the first match, which relies on the random phone belonging to this company only.
        return list.GetProperty("data")[0].GetProperty("pkfContact").GetInt32();
    }

    private static Task<JsonElement> DeleteFor(HttpClient client, string action, int contact)
        => CrmContactsTests.Send(client, HttpMethod.Delete, Url + action, new { pkfCRMContact = contact });

    private static IEnumerable<(int, string)> Social(JsonElement session)
        => session.GetProperty("mobileSocialMedia").EnumerateArray().Select(m => (m.GetProperty("socialMediaType").GetInt32(), m.GetProperty("mobile").GetString()!));

    /// <summary>
    /// The upper bound of Next is exclusive, so the phone is 021 followed by eight digits, such as
    /// 02112345678; a repeat across tests is unlikely but not ruled out.
    /// </summary>
    private static string Phone() => "021" + Random.Shared.Next(10_000_000, 99_999_999);
}
