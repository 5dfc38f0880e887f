/*
 * Integration tests for proforma payment terms, proformas, pay types, payment requests and their
 * lines, cheques and files, driven through the API with a signed-in client. Results are checked in
 * the JSON envelope or read straight from CrmDbContext. The helpers at the end seed proformas, pay
 * types and requests directly, while terms and lines are created through the API, so most tests
 * also exercise a create endpoint. Form builds multipart bodies, Send sends a JSON body with any
 * HTTP method, and ReadAsync parses without asserting success, so error tests can read errorList.
 * The static lock, flag and bank counter are shared by every test in the class.
 */
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Tests;

/// <summary>Proforma payment terms, proformas, payment requests with their lines and cheques, pay types.</summary>
[Collection("api")]
public class PayRequestsTests(ApiFactory api)
{
    /// <summary>
    /// Lets only one caller into SeedPayTypes at a time. The pay types use fixed keys, so they must
    /// be inserted once only.
    /// </summary>
    private static readonly SemaphoreSlim PayTypesSeeded = new(1);
    /// <summary>
    /// Read and written only while PayTypesSeeded is held. It stays false if seeding threw.
    /// </summary>
    private static bool payTypesSeeded;
    /// <summary>
    /// Bank treater ids for cheque tests. Each test takes a fresh one with ++bank, so serials
    /// recorded under one test's bank are not seen by another test.
    /// </summary>
    private static int bank = 700;

    // ---------- proforma payment terms and proformas ----------

    [Fact]
    public async Task SalProformaPayDetailCreateCommand_adds_a_payment_term_to_a_proforma()
    {
        var client = await api.SignedInClient();
        var proforma = await SeedProforma();
        // Creates a 30 percent term through the API, with CreateTerm's fixed amount of 4500 and
        // its fixed due dates.
        var key = await CreateTerm(client, proforma, 30);
        var term = (await Terms(client)).Single(t => t.GetProperty("pkfSalProformaPayDetail").GetInt32() == key);
        Assert.Equal(proforma, term.GetProperty("fkfSalProforma").GetInt32());
        Assert.Equal(4500m, term.GetProperty("amount").GetDecimal());
        // payDueDateFa comes back exactly as CreateTerm sent it.
        Assert.Equal("1403/05/11", term.GetProperty("payDueDateFa").GetString());
    }

    [Fact]
    public async Task SalProformaPayDetailUpdateCommand_overwrites_the_term_and_an_unknown_key_fails()
    {
        var client = await api.SignedInClient();
        var proforma = await SeedProforma();
        var key = await CreateTerm(client, proforma, 30);
        // Changes the percentage to 40 and the pay type value. The response data must echo the
        // updated key.
        var body = await Send(client, HttpMethod.Put, "api/SalProformaPayDetails/SalProformaPayDetailUpdate",
            new { pkfSalProformaPayDetail = key, fkfSalProforma = proforma, payTypeValue = "چک", percentage = 40, amount = 6000 });
        Assert.Equal(key, body.GetProperty("data").GetInt32());
        var term = (await Terms(client)).Single(t => t.GetProperty("pkfSalProformaPayDetail").GetInt32() == key);
        Assert.Equal(40, term.GetProperty("percentage").GetInt32());
        Assert.Equal("چک", term.GetProperty("payTypeValue").GetString());

        // Key 987654 is assumed to match no term. The update must fail with an error message
        // rather than create a row.
        var unknown = await Send(client, HttpMethod.Put, "api/SalProformaPayDetails/SalProformaPayDetailUpdate", new { pkfSalProformaPayDetail = 987654, amount = 1 });
        Assert.False(unknown.GetProperty("succeeded").GetBoolean());
        Assert.Equal("خطایی در هنگام ویرایش شیوه پرداخت رخ داده است.", unknown.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task SalProformaPayDetailDeleteCommand_removes_the_term_once()
    {
        var client = await api.SignedInClient();
        var key = await CreateTerm(client, await SeedProforma(), 10);
        // The first delete returns true in data, and the term disappears from the full list.
        var first = await Send(client, HttpMethod.Delete, "api/SalProformaPayDetails/SalProformaPayDetailDelete", new { pkfSalProformaPayDetail = key });
        Assert.True(first.GetProperty("data").GetBoolean());
        Assert.DoesNotContain(await Terms(client), t => t.GetProperty("pkfSalProformaPayDetail").GetInt32() == key);
        // Deleting the same key again must fail, because the row is already gone.
        var again = await Send(client, HttpMethod.Delete, "api/SalProformaPayDetails/SalProformaPayDetailDelete", new { pkfSalProformaPayDetail = key });
        Assert.False(again.GetProperty("succeeded").GetBoolean());
    }

    [Fact]
    public async Task SalProformaPayDetailGetAllQuery_lists_every_term()
    {
        var client = await api.SignedInClient();
        var proforma = await SeedProforma();
        await CreateTerm(client, proforma, 30);
        await CreateTerm(client, proforma, 70);
        // Filtered to this proforma, because GetAll returns the terms of every proforma, including
        // those created by other tests.
        var percentages = (await Terms(client)).Where(t => t.GetProperty("fkfSalProforma").GetInt32() == proforma)
            .Select(t => t.GetProperty("percentage").GetInt32()).Order();
        Assert.Equal(new[] { 30, 70 }, percentages);
    }

    [Fact]
    public async Task GetProformaByIdQuery_returns_the_proforma_with_its_lines_and_null_for_an_unknown_key()
    {
        var client = await api.SignedInClient();
        var proforma = await SeedProforma();
        // Reads the proforma seeded by SeedProforma, whose memo and single detail line were set
        // there.
        var body = await client.GetFromJsonAsync<JsonElement>($"api/SalProformas/GetProformaById?pkfProforma={proforma}");
        var data = body.GetProperty("data");
        Assert.Equal("test proforma", data.GetProperty("memo").GetString());
        var line = Assert.Single(data.GetProperty("salProformaDetails").EnumerateArray());
        // 44 and 1500 are the goods key and fee that SeedProforma put on its one detail line.
        Assert.Equal(44, line.GetProperty("fkfGoods").GetInt32());
        Assert.Equal(1500, line.GetProperty("fee").GetDouble());

        var unknown = await client.GetFromJsonAsync<JsonElement>("api/SalProformas/GetProformaById?pkfProforma=987654");
        // An unknown key yields a JSON null in data rather than an error.
        Assert.Equal(JsonValueKind.Null, unknown.GetProperty("data").ValueKind);
    }

    // ---------- pay types ----------

    [Fact]
    public async Task GetCrmPayTypesQuery_lists_the_types_highest_key_first()
    {
        var client = await api.SignedInClient();
        // Makes sure types 1, 3 and 20 exist. The table may hold other rows as well.
        await SeedPayTypes();
        var types = (await client.GetFromJsonAsync<JsonElement>("api/CrmPayTypes/GetCrmPayTypes")).GetProperty("data").EnumerateArray().ToList();
        var keys = types.Select(t => t.GetProperty("pkfCrmPayType").GetInt32()).ToList();
        // The keys must already be in descending order. With only the seeded types, that order
        // would be 20, 3, 1.
        Assert.Equal(keys.OrderDescending(), keys);
        Assert.Contains(types, t => t.GetProperty("pkfCrmPayType").GetInt32() == 3 && t.GetProperty("title").GetString() == "چک");
    }

    // ---------- payment request lines ----------

    [Fact]
    public async Task CreateCrmPayRequestDetailCommand_adds_a_line_and_stores_its_files()
    {
        var client = await api.SignedInClient();
        var request = await SeedPayRequest();
        // A line with pay type 3 and one file named scan.pdf. Its bytes are the UTF-8 of the text
        // "%PDF-1.4".
        var key = await CreateLine(client, request.PkfCrmPayRequest, 3, ("scan.pdf", "%PDF-1.4"));
        var line = await Line(key);
        // The price is CreateLine's fixed 1200000. The pay date was sent with Persian digits
        // ("۱۴۰۳/۰۵/۱۰") and must be stored with ASCII digits.
        Assert.Equal((1200000L, "1403/05/10"), (line.Price!.Value, line.PayDate));
        // The line's UID ties it to its documents. This endpoint returns file contents too, unlike
        // the one used by Documents.
        var documents = await client.GetFromJsonAsync<JsonElement>($"api/GenDocuments/GenDocumentGetByUId?uId={line.UID}");
        var document = Assert.Single(documents.GetProperty("data").EnumerateArray());
        Assert.Equal("CrmPayRequestDetail", document.GetProperty("documentReferenceTableName").GetString());
        Assert.Equal(key, document.GetProperty("fkfDocumentReference").GetInt32());
        // fileScan arrives Base64-encoded, and decoded it must equal the bytes that Form wrote.
        Assert.Equal("%PDF-1.4"u8.ToArray(), document.GetProperty("fileScan").GetBytesFromBase64());
    }

    [Fact]
    public async Task CreateCrmPayRequestDetailCommand_requires_a_pay_type_and_a_price()
    {
        var client = await api.SignedInClient();
        var request = await SeedPayRequest();
        // Built with Form directly instead of CreateLine, so a zero pay type reaches validation. A
        // pay type of 0 counts as missing.
        var noType = await ReadAsync(await client.PostAsync("api/CrmPayRequestDetails/CreateCrmPayRequestDetail",
            Form([("fkfCrmPayRequest", request.PkfCrmPayRequest.ToString()), ("fkfCrmPayType", "0"), ("price", "5")])));
        Assert.Equal(" FkfCrmPayType  الزامی است", noType.GetProperty("errorList")[0].GetString());
        var noPrice = await ReadAsync(await client.PostAsync("api/CrmPayRequestDetails/CreateCrmPayRequestDetail",
            Form([("fkfCrmPayRequest", request.PkfCrmPayRequest.ToString()), ("fkfCrmPayType", "1"), ("price", "0")])));
        // A price of 0 fails the greater-than-zero rule. In both cases only the first error
        // message is compared.
        Assert.Equal(" Price  باید بزرگتر از صفر باشد", noPrice.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task UpdateCRMPayRequestDetailCommand_changes_the_line_and_requires_its_key()
    {
        var client = await api.SignedInClient();
        var key = await CreateLine(client, (await SeedPayRequest()).PkfCrmPayRequest, 1);
        // Sends a new pay type, price, description and date for the line created just above. The
        // response must echo its key.
        var body = await Send(client, HttpMethod.Put, "api/CrmPayRequestDetails/UpdateCRMPayRequestDetail",
            new { pkfCrmPayRequestDetail = key, fkfCrmPayType = 1, price = 900, description = "edited", payDate = "1403/06/01" });
        Assert.Equal(key, body.GetProperty("data").GetInt32());
        var line = await Line(key);
        Assert.Equal((900L, "edited"), (line.Price!.Value, line.Description));

        // Key 0 is rejected by validation before any lookup.
        var noKey = await Send(client, HttpMethod.Put, "api/CrmPayRequestDetails/UpdateCRMPayRequestDetail", new { pkfCrmPayRequestDetail = 0 });
        Assert.Equal(" PkfCrmPayRequestDetail  الزامی است", noKey.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task DeleteCrmPayRequestDetailCommand_removes_the_line_once()
    {
        var client = await api.SignedInClient();
        var key = await CreateLine(client, (await SeedPayRequest()).PkfCrmPayRequest, 1);
        var first = await Send(client, HttpMethod.Delete, "api/CrmPayRequestDetails/DeleteCrmPayRequestDetail", new { pkfCrmPayRequestDetail = key });
        Assert.True(first.GetProperty("data").GetBoolean());
        var again = await Send(client, HttpMethod.Delete, "api/CrmPayRequestDetails/DeleteCrmPayRequestDetail", new { pkfCrmPayRequestDetail = key });
        // The second delete fails with a not-found message that names the key.
        Assert.Equal($" اطلاعات با شناسه {key} یافت نشد", again.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task UpdateCheckDetailCommand_records_the_cheque_and_replaces_its_cash_receipt()
    {
        var client = await api.SignedInClient();
        // Takes a fresh bank treater so the serials used below cannot collide with other tests.
        var bankTreater = ++bank;
        // A pay type 3 line carrying this bank treater, which the cheque detail later copies.
        var key = await CreateLine(client, (await SeedPayRequest()).PkfCrmPayRequest, 3, bankTreater: bankTreater);
        // The serial is sent with Persian digits and must be stored as ASCII "12345".
        var first = await UpdateCheck(client, key, "۱۲۳۴۵");
        Assert.Equal(key, first.GetProperty("data").GetInt32());
        var line = await Line(key);
        Assert.Equal(("12345", "بانک ملت"), (line.SerialNo, line.ReceiverName));
        // The receipt that the first cheque update attached to the line.
        var firstReceipt = line.FkfGetPay!.Value;

        // A second update with a new serial and a Persian-digit date gives the line a new receipt.
        await UpdateCheck(client, key, "12346", "۱۴۰۳/۰۶/۲۰");
        var secondReceipt = (await Line(key)).FkfGetPay!.Value;
        // A fresh scope yields its own CrmDbContext, which reads the rows as they are now.
        using var scope = api.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<CrmDbContext>();
        // The first receipt must be gone, not just detached from the line.
        Assert.False(context.Set<CasGetPay>().Any(g => g.PkfGetPay == firstReceipt));
        var cheque = context.Set<CasGetPayDetail>().Single(d => d.FkfGetPay == secondReceipt);
        // The cheque detail takes the serial, the bank treater and the line's price of 1200000.
        // Its date is stored with ASCII digits.
        Assert.Equal(("12346", bankTreater, 1200000L, "1403/06/20"), (cheque.SerialNo, cheque.FkfBankTreater!.Value, cheque.Price!.Value, cheque.SerialDate));
    }

    [Fact]
    public async Task UpdateCheckDetailCommand_refuses_a_non_cheque_line_a_missing_serial_a_used_serial_and_a_cancelled_cheque()
    {
        var client = await api.SignedInClient();
        var request = (await SeedPayRequest()).PkfCrmPayRequest;
        var bankTreater = ++bank;

        // A line with pay type 1 is refused, because cheque details need a cheque type.
        var cash = await UpdateCheck(client, await CreateLine(client, request, 1), "5");
        Assert.Equal("نوع  چک  معتبر نیست", cash.GetProperty("errorList")[0].GetString());

        // A pay type 20 line, used for the remaining three cases. Its only refusals below are
        // about the serial.
        var cheque = await CreateLine(client, request, 20, bankTreater: bankTreater);
        // Serial "0" counts as no serial.
        var noSerial = await UpdateCheck(client, cheque, "0");
        Assert.Equal(" سریال چک  باید تعریف شود", noSerial.GetProperty("errorList")[0].GetString());

        // Another cheque line of the same bank records serial 777 first. The same serial written
        // in Persian digits is then refused, so digits are normalised before comparing.
        await UpdateCheck(client, await CreateLine(client, request, 3, bankTreater: bankTreater), "777");
        var used = await UpdateCheck(client, cheque, "۷۷۷");
        Assert.Equal(" چک  ثبت نشده است", used.GetProperty("errorList")[0].GetString());

        // A receipt whose cheque 888 of the same bank is marked cancelled is seeded directly, so
        // serial 888 is refused as cancelled.
        var receipt = new CasGetPay { AccYear = 1403 };
        await api.Seed(receipt);
        await api.Seed(new CasGetPayDetail { FkfGetPay = receipt.PkfGetPay, FkfBankTreater = bankTreater, SerialNo = "888", IsCanceled = true });
        var cancelled = await UpdateCheck(client, cheque, "888");
        Assert.Equal(" سریال چک 888  باطل شده است", cancelled.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task AddFileCommand_of_a_line_attaches_the_file_under_the_line()
    {
        var client = await api.SignedInClient();
        var key = await CreateLine(client, (await SeedPayRequest()).PkfCrmPayRequest, 1);
        // One field plus one file posted under the field name "file". The text "png" becomes the
        // file's bytes.
        var answer = await ReadAsync(await client.PostAsync("api/CrmPayRequestDetails/AddFile", Form([("pkfCrmPayRequestDetail", key.ToString())], ("file", "receipt.png", "png"))));
        var uid = (await Line(key)).UID;
        var document = Assert.Single((await Documents(client, uid)).EnumerateArray());
        // The command returns the key of the new document.
        Assert.Equal(answer.GetProperty("data").GetInt32(), document.GetProperty("pkfDocument").GetInt32());
        Assert.Equal(("receipt.png", "png"), (document.GetProperty("filename").GetString(), document.GetProperty("fileExt").GetString()));
    }

    // ---------- payment requests ----------

    [Fact]
    public async Task AddFileCommand_of_a_request_attaches_the_file_under_the_request()
    {
        var client = await api.SignedInClient();
        var request = await SeedPayRequest();
        // A file attached to the request itself, found later through the request's UID.
        var answer = await ReadAsync(await client.PostAsync("api/CrmPayRequests/AddFile", Form([("pkfCrmPayRequest", request.PkfCrmPayRequest.ToString())], ("file", "order.pdf", "%PDF"))));
        Assert.True(answer.GetProperty("succeeded").GetBoolean());
        var document = Assert.Single((await Documents(client, request.UID)).EnumerateArray());
        Assert.Equal("CrmPayRequest", document.GetProperty("documentReferenceTableName").GetString());
        // The memo includes the request's serial.
        Assert.Equal($"فایل مستند مرتبط با دستور پرداخت سریال {request.Serial}", document.GetProperty("memo").GetString());
    }

    [Fact]
    public async Task GetCrmPayRequestListQuery_filters_by_year_serial_dates_and_creator()
    {
        var client = await api.SignedInClient();
        // Created by user 2 at 15:00 on 2024-07-22, so the date filters can include or exclude it
        // by day.
        var request = await SeedPayRequest(userId: 2, created: new DateTime(2024, 7, 22, 15, 0, 0));
        await CreateLine(client, request.PkfCrmPayRequest, 1);
        await CreateLine(client, request.PkfCrmPayRequest, 1);
        // Both dates are the creation day, yet the 15:00 row still matches, so toDate must cover
        // that whole day.
        var row = Assert.Single(await List(client, $"serial={request.Serial}&fromDate=2024-07-22&toDate=2024-07-22&createUserId=2"));
        // detailsCount counts the two lines created above, and user 2 shows as "sales".
        Assert.Equal((request.PkfCrmPayRequest, "sales", "جاری(پیش نویس)", 2),
            (row.GetProperty("pkfCrmPayRequest").GetInt32(), row.GetProperty("createUserName").GetString(), row.GetProperty("statusName").GetString(), row.GetProperty("detailsCount").GetInt32()));

        // Each of these four queries changes one filter so that it alone excludes the row: toDate
        // a day early, another creator, a client signed in for year 1402, and page 2 with a page
        // size of 1.
        Assert.Empty(await List(client, $"serial={request.Serial}&toDate=2024-07-21"));
        Assert.Empty(await List(client, $"serial={request.Serial}&createUserId=1"));
        Assert.Empty(await List(await api.SignedInClient(accYear: 1402), $"serial={request.Serial}"));
        Assert.Empty(await List(client, $"serial={request.Serial}&pageNumber=2&pageSize=1"));
    }

    [Fact]
    public async Task CancelCrmPayRequestCommand_marks_the_request_cancelled()
    {
        var client = await api.SignedInClient();
        var request = await SeedPayRequest();
        var answer = await Send(client, HttpMethod.Put, "api/CrmPayRequests/CancelCrmPayRequest", new { pkfCrmPayRequest = request.PkfCrmPayRequest });
        Assert.True(answer.GetProperty("succeeded").GetBoolean());
        var row = Assert.Single(await List(client, $"serial={request.Serial}"));
        Assert.Equal("باطل شده", row.GetProperty("statusName").GetString());

        // Key 0 passes on to the lookup and fails with a not-found message that names the key.
        var missing = await Send(client, HttpMethod.Put, "api/CrmPayRequests/CancelCrmPayRequest", new { pkfCrmPayRequest = 0 });
        Assert.Equal(" دستور پرداخت با شناسه 0 یافت نشد", missing.GetProperty("errorList")[0].GetString());
    }

    // ---------- helpers ----------

    private async Task<int> SeedProforma()
    {
        // The detail line is added to the navigation collection, so one Seed saves both rows.
        var proforma = new SalProforma { FkfStatus = 1, FkfProformaType = 1, AccYear = 1403, Serial = 77, ProformaDate = "1403/05/01", Memo = "test proforma" };
        proforma.SalProformaDetails.Add(new SalProformaDetail { FkfStore = 3, FkfGoods = 44, Amount1 = 10, Fee = 1500, CalcBase = 1 });
        await api.Seed(proforma);
        // pkfProforma is read after Seed and is returned as the new proforma's key.
        return proforma.pkfProforma;
    }

    private async Task SeedPayTypes()
    {
        // The flag below is checked and set only while this lock is held.
        await PayTypesSeeded.WaitAsync();
        try
        {
            if (!payTypesSeeded)
                await api.Seed(new CrmPayType { PkfCrmPayType = 1, Title = "نقد" }, new CrmPayType { PkfCrmPayType = 3, Title = "چک" },
                    new CrmPayType { PkfCrmPayType = 20, Title = "چک ضمانت" });
            // Reached only when Seed succeeds or seeding was already done. The finally block
            // releases the lock either way.
            payTypesSeeded = true;
        }
        finally { PayTypesSeeded.Release(); }
    }

    private async Task<CrmPayRequest> SeedPayRequest(int userId = 1, DateTime? created = null)
    {
        // The random serial lies in 100000–999998, since Next's upper bound is exclusive, so list
        // tests can filter by serial. CreateDateM defaults to the current time.
        var request = new CrmPayRequest
        {
            FkfStatus = 1, AccYear = 1403, Serial = Random.Shared.Next(100000, 999999), UID = Guid.NewGuid(),
            CreateUserId = userId, CreateDate = "1403/05/01", CreateDateM = created ?? DateTime.Now
        };
        await api.Seed(request);
        return request;
    }

    /// <summary>
    /// Posts a term with pay type 1, an amount of 4500 and fixed due dates, changing only the
    /// percentage. It returns data as an int, so a failed create throws here.
    /// </summary>
    private static async Task<int> CreateTerm(HttpClient client, int proforma, int percentage)
        => (await ReadAsync(await client.PostAsJsonAsync("api/SalProformaPayDetails/SalProformaPayDetailCreate", new
        {
            fkfPayType = 1, payTypeValue = "نقد", fkfSalProforma = proforma, payDueDate = "2024-08-01",
            payDueDateFa = "1403/05/11", percentage, amount = 4500
        }))).GetProperty("data").GetInt32();

    private static async Task<List<JsonElement>> Terms(HttpClient client)
        => (await client.GetFromJsonAsync<JsonElement>("api/SalProformaPayDetails/SalProformaPayDetailGetAll")).GetProperty("data").EnumerateArray().ToList();

    /// <summary>
    /// Sends bank treater 0 when the caller gives none.
    /// </summary>
    private static async Task<int> CreateLine(HttpClient client, int request, int payType, params (string name, string text)[] files)
        => await CreateLine(client, request, payType, 0, files);

    /// <summary>
    /// Sends a fixed price of 1200000 and a pay date written with Persian digits. Each file goes
    /// under the "files" field with its own file name.
    /// </summary>
    private static async Task<int> CreateLine(HttpClient client, int request, int payType, int bankTreater, params (string name, string text)[] files)
    {
        var form = Form([("fkfCrmPayRequest", request.ToString()), ("fkfCrmPayType", payType.ToString()), ("price", "1200000"),
            ("payDate", "۱۴۰۳/۰۵/۱۰"), ("fkfBankTreater", bankTreater.ToString())], files.Select(f => ("files", f.name, f.text)).ToArray());
        var body = await ReadAsync(await client.PostAsync("api/CrmPayRequestDetails/CreateCrmPayRequestDetail", form));
        return body.GetProperty("data").GetInt32();
    }

    /// <summary>
    /// Always sends the same receiver name and national code. The cheque test reads the receiver
    /// name back from the line.
    /// </summary>
    private static Task<JsonElement> UpdateCheck(HttpClient client, int line, string serialNo, string? serialDate = null)
        => Send(client, HttpMethod.Put, "api/CrmPayRequestDetails/UpdateCheckDetail",
            new { pkfCrmPayRequestDetail = line, serialNo, serialDate, receiverName = "بانک ملت", nationalCode_EconomicCode = "0012345678" });

    /// <summary>
    /// Reads the line straight from the database through api.Read, not through the API.
    /// </summary>
    private Task<CrmPayRequestDetail> Line(int key)
        => api.Read(db => db.Set<CrmPayRequestDetail>().FirstAsync(d => d.PkfCrmPayRequestDetail == key));

    /// <summary>
    /// This documents endpoint leaves out the file contents.
    /// </summary>
    private static async Task<JsonElement> Documents(HttpClient client, Guid uid)
        => (await client.GetFromJsonAsync<JsonElement>($"api/GenDocuments/GenDocumentWithoutFileScanGetByUId?uId={uid}")).GetProperty("data");

    /// <summary>
    /// filter is a ready query string appended after "?".
    /// </summary>
    private static async Task<List<JsonElement>> List(HttpClient client, string filter)
        => (await client.GetFromJsonAsync<JsonElement>($"api/CrmPayRequests/GetCrmPayRequestList?{filter}")).GetProperty("data").EnumerateArray().ToList();

    /// <summary>
    /// Adds text fields first, then files. Each file part holds the UTF-8 bytes of its text and
    /// carries the given file name.
    /// </summary>
    private static MultipartFormDataContent Form((string name, string value)[] fields, params (string field, string name, string text)[] files)
    {
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in fields)
            form.Add(new StringContent(value), name);
        foreach (var (field, name, text) in files)
            form.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text)), field, name);
        return form;
    }

    /// <summary>
    /// Lets PUT and DELETE carry a JSON body. It is internal so other test classes can reuse it.
    /// </summary>
    internal static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object body)
        => await ReadAsync(await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) }));

    /// <summary>
    /// Parses the body without checking the status code or succeeded, so failed calls can be
    /// inspected.
    /// </summary>
    internal static async Task<JsonElement> ReadAsync(HttpResponseMessage answer) => await answer.Content.ReadFromJsonAsync<JsonElement>();
}
