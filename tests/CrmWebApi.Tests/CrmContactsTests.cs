/*
 * Integration tests that drive the CRM contact, property-value, attachment, group-type and
 * relation endpoints through an HTTP client from the shared ApiFactory, and read the JSON envelope
 * of each reply through its "succeeded", "data" and "messages" fields. Every test first calls
 * Client(), which adds any missing reference rows through CrmReferenceData and then returns a
 * signed-in client. Contacts and their property values are seeded straight into the database, but
 * relations are made through the create endpoint, so the tests use the keys the server returns.
 * Random tags and treater numbers keep names and phone numbers distinct from rows that other tests
 * leave behind in the same data.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Tests;

/// <summary>
/// The "api" collection hands the class its ApiFactory through the primary constructor and stops
/// xUnit from running these tests in parallel with other classes in that collection.
/// </summary>
[Collection("api")]
public class CrmContactsTests(ApiFactory api)
{
    [Fact]
    public async Task CRMContactGetByPkfTreaterQuery_finds_the_treaters_active_contact_and_its_numbers()
    {
        var client = await Client();
        var treater = Random.Shared.Next(100_000, 900_000);
        // Property 1 is the phone and property 2 the mobile in the reference data, so the first
        // stored value should come back as "tell" and the last as "mobile". The random treater,
        // between 100000 and 899999, keeps contacts left by other runs from matching.
        var contact = await Contact(new CRMContact { Name = "Treater", IsActive = true, FkfTreater = treater }, (1, "021" + Tag()), (2, "0935" + Tag()));

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetByPkfTreater?pkfTreater={treater}")).GetProperty("data");
        Assert.Equal(contact.PkfContact, data.GetProperty("pkfContact").GetInt32());
        Assert.Equal(contact.CRMContactPropertyValues.First().UserValue, data.GetProperty("tell").GetString());
        Assert.Equal(contact.CRMContactPropertyValues.Last().UserValue, data.GetProperty("mobile").GetString());

        // A treater without a contact gives no data, which the goods-request job falls back on.
        var none = await client.GetFromJsonAsync<JsonElement>("api/CRMContact/CRMContactGetByPkfTreater?pkfTreater=99");
        // The lookup still reports success here; only its data is null.
        Assert.True(none.GetProperty("succeeded").GetBoolean());
        Assert.Equal(JsonValueKind.Null, none.GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task CRMContactGetActivePersonelsQuery_shows_all_staff_to_a_tree_contact_and_direct_reports_to_others()
    {
        var client = await Client();
        var lead = await Contact("Lead");
        var manager = await Contact("Manager");
        var staff = await Contact("Staff");
        // The staff contact joins group type 1, which the reference data titles as personnel, and
        // the lead gets a tree-access row of "all".
        await api.Seed(new CRMContactGroups { FkfContact = staff.PkfContact, FkfContactGroupType = 1 },
            new ContactTreeDataInfo { FkfContact = lead.PkfContact, ContactAccess = "all" });
        // An end date of 1450/01/01 lies far in the future, so the relation is still active when
        // the list is read.
        await CreateRelation(client, manager.PkfContact, staff.PkfContact, "1450/01/01");

        var all = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetActivePersonels?contactId={lead.PkfContact}")).GetProperty("data");
        Assert.Contains(all.EnumerateArray(), p => p.GetProperty("pkfContact").GetInt32() == staff.PkfContact);
        // The manager is in no group of type 1, so the lead's all-staff list leaves it out even
        // though it is an active contact.
        Assert.DoesNotContain(all.EnumerateArray(), p => p.GetProperty("pkfContact").GetInt32() == manager.PkfContact);

        var reports = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetActivePersonels?contactId={manager.PkfContact}")).GetProperty("data");
        // The manager's only relation has staff as its child, so its list holds exactly that one
        // row.
        Assert.Equal(staff.PkfContact, Assert.Single(reports.EnumerateArray()).GetProperty("pkfContact").GetInt32());
    }

    [Fact]
    public async Task CRMContactGetSMSNumberPropertyQuery_lists_the_sms_numbers_of_the_contacts()
    {
        var client = await Client();
        // Property 8 is the SMS mobile, so only this contact should give a row; the other contact
        // has only a phone (property 1).
        var withSms = await Contact("Sms", (8, "0919" + Tag()));
        var without = await Contact("NoSms", (1, "021" + Tag()));

        var answer = await client.PostAsJsonAsync("api/CRMContact/CRMContactGetSMSNumberProperty", new { pkfContacts = new[] { withSms.PkfContact, without.PkfContact } });
        var row = Assert.Single((await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").EnumerateArray());
        Assert.Equal(withSms.CRMContactPropertyValues.Single().UserValue, row.GetProperty("userValue").GetString());
        // The title comes from the property row that CrmReferenceData seeds for key 8.
        Assert.Equal("موبایل پیامک", row.GetProperty("title").GetString());
    }

    [Fact]
    public async Task CRMContactGetShortListQuery_joins_a_contacts_phones_and_filters_by_name()
    {
        var client = await Client();
        // The random tag makes the search string match this contact alone, which is why
        // Assert.Single holds.
        var name = "Short" + Tag();
        var contact = await Contact(name, (1, "0211"), (1, "0212"));

        var row = Assert.Single((await client.GetFromJsonAsync<JsonElement>($"api/CRMContact/CRMContactGetShortList?searchStr={name}")).GetProperty("data").EnumerateArray());
        Assert.Equal(contact.PkfContact, row.GetProperty("pkfContact").GetInt32());
        // The job sets no order for the joined numbers.
        Assert.Equal(["0211", "0212"], row.GetProperty("userValue").GetString()!.Split(',').Order());

        // Without searchStr nothing is filtered out, so this contact shows up among all the rest.
        var all = await client.GetFromJsonAsync<JsonElement>("api/CRMContact/CRMContactGetShortList");
        Assert.Contains(all.GetProperty("data").EnumerateArray(), r => r.GetProperty("pkfContact").GetInt32() == contact.PkfContact);
    }

    [Fact]
    public async Task CRMContactAttachmentsGetByContactQuery_gives_the_attachments_with_group_and_security_titles()
    {
        var client = await Client();
        var contact = await Contact("Files", (1, "021" + Tag()));
        // Both lookup rows are PayTblBaseInfo entries. Seeding them before the attachments lets
        // the attachments point at their Pkid values.
        PayTblBaseInfo group = new() { FldTitle = "قرارداد", IsActive = true }, security = new() { FldTitle = "محرمانه", IsActive = true };
        await api.Seed(group, security);
        await api.Seed(new CRMContactAttachments { FkfContact = contact.PkfContact, FkfAttachGroup = group.Pkid, FkfSecurity = security.Pkid, FileName = "a.pdf" },
            new CRMContactAttachments { FkfContact = contact.PkfContact, FkfAttachGroup = group.Pkid, FileName = "b.pdf" });

        // Rows are sorted by file name so that a.pdf, which has both references, comes first.
        var rows = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactAttachments/CRMContactAttachmentsGetByContact?contactId={contact.PkfContact}"))
            .GetProperty("data").EnumerateArray().OrderBy(r => r.GetProperty("fileName").GetString()).ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal("قرارداد", rows[0].GetProperty("attachGroupTitle").GetString());
        Assert.Equal("محرمانه", rows[0].GetProperty("securityTitle").GetString());
        // b.pdf was seeded with no FkfSecurity, so its security title comes back as JSON null and
        // not as an empty string.
        Assert.Equal(JsonValueKind.Null, rows[1].GetProperty("securityTitle").ValueKind);
    }

    [Fact]
    public async Task CRMContactGroupTypeGetQuery_lists_the_group_types()
    {
        var client = await Client();
        var data = (await client.GetFromJsonAsync<JsonElement>("api/CRMContactGroupTypes/CRMContactGroupTypeGet")).GetProperty("data");
        // Group type 1 exists because Client() runs CrmReferenceData.EnsureAsync first.
        Assert.Contains(data.EnumerateArray(), t => t.GetProperty("pkfContactGroupType").GetInt32() == 1);
    }

    [Fact]
    public async Task CRMContactPropertyValueUpdateCommand_changes_the_value_and_stamps_the_editor()
    {
        var client = await Client();
        var contact = await Contact("Edit", (1, "021" + Tag()));
        var value = contact.CRMContactPropertyValues.Single();

        var answer = await Put(client, "api/CRMContactPropertyValues/CRMContactPropertyValueUpdate",
            new { pkfPropertyValue = value.PKFPropertyValue, fkfCustomer = contact.PkfContact, fkfProperty = 2, userValue = "09120000000", memo = "new" });
        Assert.Equal(value.PKFPropertyValue, answer.GetProperty("data").GetInt32());

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactPropertyValues/CRMContactPropertyValueGet?id={value.PKFPropertyValue}")).GetProperty("data");
        Assert.Equal("09120000000", data.GetProperty("userValue").GetString());
        Assert.Equal(2, data.GetProperty("fkfProperty").GetInt32());
        // FldEditor is not part of the get reply, so it is read from the database through a fresh
        // scope and its own CrmDbContext.
        using var scope = api.Services.CreateScope();
        var stored = await scope.ServiceProvider.GetRequiredService<CrmDbContext>().Set<CRMContactPropertyValue>().SingleAsync(v => v.PKFPropertyValue == value.PKFPropertyValue);
        Assert.Equal("admin", stored.FldEditor);

        // Key 0 names no row, so the update is refused and not treated as an insert.
        var missing = await Put(client, "api/CRMContactPropertyValues/CRMContactPropertyValueUpdate", new { pkfPropertyValue = 0, userValue = "x" });
        Assert.False(missing.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task CRMContactPropertyValueGetByContactQuery_lists_the_values_with_property_titles()
    {
        var client = await Client();
        var contact = await Contact("Values", (1, "021" + Tag()), (4, "v@x.ir"));

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactPropertyValues/CRMContactPropertyValueGetByContact?contactId={contact.PkfContact}")).GetProperty("data");
        // Properties 1 and 4 carry these two titles; sorting the titles takes away any dependence
        // on the order of the rows.
        Assert.Equal(new[] { "ایمیل", "تلفن" }, data.EnumerateArray().Select(v => v.GetProperty("title").GetString()).Order());
    }

    [Fact]
    public async Task CRMContactPropertyValueGetQuery_gives_one_value_or_no_data()
    {
        var client = await Client();
        var contact = await Contact("One", (5, "one.ir"));
        var value = contact.CRMContactPropertyValues.Single();

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactPropertyValues/CRMContactPropertyValueGet?id={value.PKFPropertyValue}")).GetProperty("data");
        Assert.Equal("one.ir", data.GetProperty("userValue").GetString());
        // Unlike the relation lookups further on, a missing property value succeeds with null
        // data, so only the data kind is checked.
        var none = await client.GetFromJsonAsync<JsonElement>("api/CRMContactPropertyValues/CRMContactPropertyValueGet?id=0");
        Assert.Equal(JsonValueKind.Null, none.GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task CRMContactRelationTypeCreateCommand_and_UpdateCommand_store_and_change_a_type()
    {
        var client = await Client();
        // The relation type is created through the relations controller but updated through the
        // relation-types controller. The new key lies past 1 only because EnsureAsync moved the
        // sequence.
        var id = (await Post(client, "api/CRMContactRelations/CRMContactRelationTypeCreate", new { title = "همکار", isActive = true })).GetProperty("data").GetInt32();

        var updated = await Put(client, "api/CRMContactRelationTypes/CRMContactRelationTypeUpdate", new { pkfCRMContactRelationType = id, title = "همکار قدیمی", isActive = false });
        Assert.Equal(id, updated.GetProperty("data").GetInt32());
        // The relation is made after the update has set isActive to false, and it still takes the
        // type and shows the new title.
        var relation = await CreateRelation(client, (await Contact("T")).PkfContact, null, "1404/01/01", type: id);
        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetById?pkfCRMContactRelation={relation}")).GetProperty("data");
        Assert.Equal("همکار قدیمی", data.GetProperty("relationTypeTitle").GetString());
    }

    /// <summary>
    /// Each row pairs a bad input with a fragment of the expected message: key 0, an empty title,
    /// and a key that no row has.
    /// </summary>
    [Theory]
    [InlineData(0, "x", "بزرگتر از صفر")]
    [InlineData(1, "", "Title")]
    [InlineData(999_999, "x", "یافت نشد")]
    public async Task CRMContactRelationTypeUpdateCommand_refuses_a_bad_key_or_title(int key, string title, string message)
    {
        var answer = await Put(await Client(), "api/CRMContactRelationTypes/CRMContactRelationTypeUpdate", new { pkfCRMContactRelationType = key, title });
        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Contains(message, answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task CRMContactRelationCreateCommand_stores_the_relation_with_its_job_and_creator()
    {
        var client = await Client();
        var parent = await Contact("Parent");
        var child = await Contact("Child");
        var job = (await Post(client, "api/CRMContactRelations/CRMContactJobCreate", new { title = "حسابدار", isActive = true })).GetProperty("data").GetInt32();

        var id = await CreateRelation(client, parent.PkfContact, child.PkfContact, "1403/12/29", job);

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetById?pkfCRMContactRelation={id}")).GetProperty("data");
        Assert.Equal("حسابدار", data.GetProperty("contactJobTitle").GetString());
        // CreateRelation uses type 1 by default, and this is the title EnsureAsync seeds for it.
        Assert.Equal("کارمند", data.GetProperty("relationTypeTitle").GetString());
        // Names are shown as the contact's name and family joined by a space, and the Contact
        // helper always sets the family to "F".
        Assert.Equal("Parent F", data.GetProperty("parentName").GetString());
        Assert.Equal("Child F", data.GetProperty("childName").GetString());
        Assert.Equal("admin", data.GetProperty("creatorName").GetString());
        Assert.Equal("1403/12/29", data.GetProperty("activeToDateShamsi").GetString());
    }

    [Fact]
    public async Task CRMContactRelationCreateCommand_refuses_a_wrong_end_date()
    {
        var answer = await Post(await Client(), "api/CRMContactRelations/CRMContactRelationCreate",
            new { fkfContactParent = 1, fkfCRMContactRelationType = 1, activeToDateShamsi = "1403/13/40" });
        Assert.Contains("ActiveToDateShamsi", answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task CRMContactRelationUpdateCommand_overwrites_the_relation_and_stamps_the_editor()
    {
        var client = await Client();
        var parent = await Contact("P");
        var id = await CreateRelation(client, parent.PkfContact, null, "1403/12/29");

        var answer = await Put(client, "api/CRMContactRelations/CRMContactRelationUpdate",
            new { pkfCRMContactRelation = id, fkfContactParent = parent.PkfContact, fkfCRMContactRelationType = 1, activeFromDateShamsi = "1403/02/01", activeToDateShamsi = "1404/06/31", memo = "همکار" });
        Assert.Equal(id, answer.GetProperty("data").GetInt32());

        var data = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetById?pkfCRMContactRelation={id}")).GetProperty("data");
        Assert.Equal("1403/02/01", data.GetProperty("activeFromDateShamsi").GetString());
        Assert.Equal("1404/06/31", data.GetProperty("activeToDateShamsi").GetString());
        Assert.Equal("همکار", data.GetProperty("memo").GetString());
        Assert.Equal("admin", data.GetProperty("editorName").GetString());

        // Key 999999 does not exist, so the update fails with a not-found message and adds no row.
        var missing = await Put(client, "api/CRMContactRelations/CRMContactRelationUpdate", new { pkfCRMContactRelation = 999_999, activeToDateShamsi = "1404/06/31" });
        Assert.Contains("یافت نشد", missing.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task CRMContactRelationDeleteCommand_removes_the_relation_once()
    {
        var client = await Client();
        var id = await CreateRelation(client, (await Contact("D")).PkfContact, null, "1403/12/29");

        // Send carries the key in a JSON body, even on DELETE. The reply's data echoes the deleted
        // key.
        Assert.Equal(id, (await Send(client, HttpMethod.Delete, "api/CRMContactRelations/CRMContactRelationDelete", new { pkfCRMContactRelation = id })).GetProperty("data").GetInt32());
        var gone = await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetById?pkfCRMContactRelation={id}");
        Assert.Equal(JsonValueKind.Null, gone.GetProperty("data").ValueKind);
        // Deleting the same key a second time finds nothing and reports failure.
        var again = await Send(client, HttpMethod.Delete, "api/CRMContactRelations/CRMContactRelationDelete", new { pkfCRMContactRelation = id });
        Assert.False(again.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task GetQuery_GetByContactIdQuery_and_GetByIdQuery_read_the_relations()
    {
        var client = await Client();
        var a = await Contact("A");
        var b = await Contact("B");
        var c = await Contact("C");
        var ab = await CreateRelation(client, a.PkfContact, b.PkfContact, "1403/12/29");
        var cb = await CreateRelation(client, c.PkfContact, b.PkfContact, "1403/12/29");

        var all = await client.GetFromJsonAsync<JsonElement>("api/CRMContactRelations/Get");
        Assert.Contains(all.GetProperty("data").EnumerateArray(), r => r.GetProperty("pkfCRMContactRelation").GetInt32() == cb);
        var ofB = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetByContactId?pkfCRMContact={b.PkfContact}")).GetProperty("data");
        // Contact b is the child in both relations, and the query is expected to return them in
        // creation order.
        Assert.Equal(new[] { ab, cb }, ofB.EnumerateArray().Select(r => r.GetProperty("pkfCRMContactRelation").GetInt32()));

        // For relations a key of 0 fails outright, which differs from the property-value lookup
        // that succeeds with null data.
        var noKey = await client.GetFromJsonAsync<JsonElement>("api/CRMContactRelations/GetById?pkfCRMContactRelation=0");
        Assert.False(noKey.GetProperty("succeeded").GetBoolean());
        var noContact = await client.GetFromJsonAsync<JsonElement>("api/CRMContactRelations/GetByContactId?pkfCRMContact=0");
        Assert.False(noContact.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task GetByContactIdForSmsQuery_gives_one_row_per_related_contact()
    {
        var client = await Client();
        var company = await Contact("Co");
        var person = await Contact("Person");
        var job = (await Post(client, "api/CRMContactRelations/CRMContactJobCreate", new { title = "مدیر", isActive = true })).GetProperty("data").GetInt32();
        await CreateRelation(client, company.PkfContact, person.PkfContact, "1403/12/29", job);
        // A relation without a child, and a second relation to the same person, whose titles are joined.
        await CreateRelation(client, company.PkfContact, null, "1403/12/29");
        var adviser = (await Post(client, "api/CRMContactRelations/CRMContactJobCreate", new { title = "مشاور", isActive = true })).GetProperty("data").GetInt32();
        await CreateRelation(client, company.PkfContact, person.PkfContact, "1403/12/29", adviser);

        // The three relations collapse into one row per contact on the far side of the company.
        var rows = (await client.GetFromJsonAsync<JsonElement>($"api/CRMContactRelations/GetByContactIdForSms?pkfCRMContact={company.PkfContact}")).GetProperty("data").EnumerateArray().ToList();
        Assert.Equal(2, rows.Count);
        // The relation with no child is reported under the company's own key. Its job key was
        // CreateRelation's default of 0, and its job title comes back as an empty string.
        Assert.Equal("", rows.Single(r => r.GetProperty("fkfContact").GetInt32() == company.PkfContact).GetProperty("contactJobTitle").GetString());
        var other = rows.Single(r => r.GetProperty("fkfContact").GetInt32() == person.PkfContact);
        Assert.Equal("مدیر , مشاور", other.GetProperty("contactJobTitle").GetString());
        // Both relations use type 1, and their titles are joined with " , " even though they are
        // equal.
        Assert.Equal("کارمند , کارمند", other.GetProperty("relationTypeTitle").GetString());
        Assert.Equal("Person F", other.GetProperty("contactName").GetString());

        var none = await client.GetFromJsonAsync<JsonElement>("api/CRMContactRelations/GetByContactIdForSms?pkfCRMContact=0");
        Assert.False(none.GetProperty("succeeded").GetBoolean());
    }

    /// <summary>
    /// Runs before every test. EnsureAsync adds only rows that are missing, so calling it many
    /// times adds nothing after the first.
    /// </summary>
    private async Task<HttpClient> Client()
    {
        await CrmReferenceData.EnsureAsync(api);
        return await api.SignedInClient();
    }

    /// <summary>An active contact of family "F" with the given property values.</summary>
    private Task<CRMContact> Contact(string name, params (int Property, string Value)[] values)
        => Contact(new CRMContact { Name = name, Family = "F", IsActive = true }, values);

    /// <summary>
    /// Property values are added to the contact's collection before seeding so that they are stored
    /// along with it. The tests then read PkfContact and PKFPropertyValue from these same objects.
    /// </summary>
    private async Task<CRMContact> Contact(CRMContact contact, params (int Property, string Value)[] values)
    {
        foreach (var (property, value) in values)
            contact.CRMContactPropertyValues.Add(new CRMContactPropertyValue { FkfProperty = property, UserValue = value });
        await api.Seed(contact);
        return contact;
    }

    /// <summary>
    /// Job defaults to 0 and type to 1, the Employee type that EnsureAsync seeds. The parameter
    /// "to" becomes the relation's end date.
    /// </summary>
    private static async Task<int> CreateRelation(HttpClient client, int parent, int? child, string to, int job = 0, int type = 1)
    {
        var answer = await Post(client, "api/CRMContactRelations/CRMContactRelationCreate",
            new { fkfContactParent = parent, fkfContactChild = child, fkfCRMContactRelationType = type, fkfCRMContactJob = job, activeToDateShamsi = to });
        return answer.GetProperty("data").GetInt32();
    }

    /// <summary>
    /// Gives a seven-digit number from 1000000 to 9999999, which is appended to names and phone
    /// numbers.
    /// </summary>
    private static string Tag() => Random.Shared.Next(1_000_000, 9_999_999).ToString();

    private static Task<JsonElement> Post(HttpClient client, string url, object body) => Send(client, HttpMethod.Post, url, body);

    private static Task<JsonElement> Put(HttpClient client, string url, object body) => Send(client, HttpMethod.Put, url, body);

    /// <summary>
    /// Reads the JSON body whatever the status code, so tests can assert on the envelope of a
    /// refused request. It is internal so other test classes can call it too.
    /// </summary>
    internal static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object body)
    {
        var answer = await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) });
        return await answer.Content.ReadFromJsonAsync<JsonElement>();
    }
}

/// <summary>
/// The reference rows the CRM jobs name by number and no job writes: contact properties, the staff group
/// type and the Employee relation type (whose key sequence is moved past it, as relation types are also created).
/// </summary>
internal static class CrmReferenceData
{
    /// <summary>
    /// Keys with their titles. The tests depend on keys 1, 2, 4, 5 and 8.
    /// </summary>
    private static readonly (int Key, string Title)[] Properties =
        [(1, "تلفن"), (2, "موبایل"), (4, "ایمیل"), (5, "وب سایت"), (8, "موبایل پیامک"), (16, "واتس اپ"), (17, "تلگرام")];

    public static async Task EnsureAsync(ApiFactory api)
    {
        using var scope = api.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<CrmDbContext>();
        var present = await db.Set<CRMContactProperty>().Select(p => p.PKFProperty).ToListAsync();
        // Only properties that are missing are seeded, each with its fixed key, so existing rows
        // are never inserted twice.
        await api.Seed(Properties.Where(p => !present.Contains(p.Key)).Select(p => (object)new CRMContactProperty { PKFProperty = p.Key, Title = p.Title }).ToArray());
        if (!await db.Set<CRMContactGroupType>().AnyAsync(t => t.PKFContactGroupType == 1))
            await api.Seed(new CRMContactGroupType { PKFContactGroupType = 1, GroupTitle = "پرسنل" });
        if (!await db.Set<CRMContactRelationType>().AnyAsync(t => t.PkfCRMContactRelationType == 1))
        {
            await api.Seed(new CRMContactRelationType { PkfCRMContactRelationType = 1, Title = "کارمند", IsActive = true });
            // Type 1 is inserted with an explicit key, which leaves the PostgreSQL serial sequence
            // behind. Setting the sequence to the highest key makes the next generated key the one
            // after it; otherwise the first relation type created through the endpoint could be
            // given key 1 and clash.
            await db.Database.ExecuteSqlRawAsync("select setval(pg_get_serial_sequence('crmcontactrelationtype', 'pkfcrmcontactrelationtype'), (select max(pkfcrmcontactrelationtype) from crmcontactrelationtype))");
        }
    }
}
