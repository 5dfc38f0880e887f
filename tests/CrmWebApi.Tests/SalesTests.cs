/*
 * Drives the sales chain through the API: a seeded proforma becomes an order and then a goods
 * request, a seeded issue document becomes a contract, contracts and payments feed the allocation
 * queries, and contracts and proformas are rendered to stored PDFs. SalesSeed writes straight to
 * the database the rows that no job under test creates. Every seeding call uses a fresh goods
 * code, so tests sharing the one ApiFactory database do not see each other's stock. Each test
 * signs in, calls a job over HTTP, and then either reads the saved rows back through api.Read or
 * inspects the JSON envelope's succeeded, data, messages or errorList.
 */
using System.IO.Compression;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using CrmWebApi.Domain.Entities;
using General.Entity;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Tests;

/// <summary>A proforma of one goods line (23,000 at fee 1,000; the goods' VAT 10%) and what it rests on.</summary>
internal record Sale(int Good, string GoodCode, int Store, int Customer, int Project, int PriceList, int Proforma);

/// <summary>The rows of tables no sales job writes: goods, store, parties, price lists, proformas, store-house documents, payments.</summary>
internal static class SalesSeed
{
    /// <summary>
    /// Seeds in two rounds because the contact and the price list need the keys that the first Seed
    /// call gives the goods, store, customer and project. The single detail line is 23,000 units at
    /// the given fee, with Fee and FeeAgreement kept equal. Passing listed false leaves the
    /// proforma without a price list, and salable becomes the list's SalableInventory.
    /// </summary>
    public static async Task<Sale> Proforma(ApiFactory api, double fee = 1000, int salable = 50000, bool listed = true)
    {
        // A random eight-hex-digit suffix keeps the goods code unique per call, which the stock
        // and PDF tests rely on to find only their own goods.
        var code = "G-" + Guid.NewGuid().ToString("N")[..8];
        var good = new SalGoods { GoodCode = code, GoodName = "Cement " + code, AccYear = 1403, VatTax = 10 };
        var store = new SalStore { StoreCode = "S-1", StoreName = "North store", AccYear = 1403 };
        var customer = new Treater { name = "Acme Co", treaterCode = "C-9", accYear = 1403 };
        var project = new Treater { name = "Dam project", treaterCode = "P-5", accYear = 1403 };
        await api.Seed(good, store, customer, project);
        // The contact belongs to the customer treater, so jobs starting from the proforma's
        // contact reach the customer through it; the order and contract tests expect FkfTreater to
        // be this customer, not the contact.
        var contact = new CRMContact { Name = "Ali", Family = "Rezaei", FkfTreater = customer.pkfTreater };
        var list = PriceList(good.PkfGood, store.PkfStore, project.pkfTreater, 1000, salable);
        await api.Seed(contact, list);
        // Project and store are set on both the header and the detail line; this PayoffDate is the
        // one the order and the contract are later checked to carry.
        var proforma = new SalProforma
        {
            uidPerforma = Guid.NewGuid(), FkfContact = contact.PkfContact, FkfProject = project.pkfTreater, FkfStore = store.PkfStore,
            FkfGoods = good.PkfGood, FkfCRMDailyPrice = listed ? list.PkfCRMDailyPrice : null, AccYear = 1403, Serial = 101,
            ProformaDate = "1403/09/20", PayoffDate = "1403/10/01", Usance = 10, Address = "Azadi st. 5",
            SalProformaDetails = { new SalProformaDetail { FkfStore = store.PkfStore, FkfGoods = good.PkfGood, Amount1 = 23000, Fee = fee, FeeAgreement = (decimal)fee, CalcBase = 1 } },
        };
        await api.Seed(proforma);
        return new Sale(good.PkfGood, code, store.PkfStore, customer.pkfTreater, project.pkfTreater, list.PkfCRMDailyPrice, proforma.pkfProforma);
    }

    /// <summary>
    /// Builds a price list with one detail for the goods, store and project, without saving it; the
    /// caller seeds it. Its inventory validity window spans every date these tests use.
    /// </summary>
    public static CRMDailyPrice PriceList(int good, int store, int project, int fee1, int salable = 50000) => new()
    {
        Serial = 1, Version = "v1", AccYear = 1403,
        CRMDailyPriceDetails =
        {
            new CRMDailyPriceDetail
            {
                FkfGood = good, FkfStore = store, FkfProject = project, Usance = 30, UsanceWeight = 30, SalableInventory = salable,
                Fee1 = fee1, Discount1 = 50, validityDateInventoryStart = "1300/01/01", validityDateInventoryEnd = "1500/12/29",
            },
        },
    };

    /// <summary>A store-house document of the sale's goods: a receipt (type 1) or an issue (type 2) for its proforma.</summary>
    public static async Task<int> StoreHouse(ApiFactory api, Sale sale, int type, decimal amount)
    {
        // Only an issue (type 2) is tied to the proforma; a receipt stays unlinked, so it adds
        // stock without touching what the proforma reserves.
        var document = new SalStoreHouse
        {
            AccYear = 1403, FkfType = type, FkfStore = sale.Store, FkfProject = sale.Project, FkfTreater = sale.Customer,
            FkfProforma = type == 2 ? sale.Proforma : null, StoreHouseDate = "1403/09/25", OutPutNo = "OUT-77", PlaqueNo = "12A345",
            DriverName = "Hassan K", SalStoreHouseDetails = { new SalStoreHouseDetail { FkfGoods = sale.Good, Amount1 = amount, OrderNo = "ORD-1" } },
        };
        await api.Seed(document);
        return document.PkfStoreHouse;
    }

    /// <summary>The sale's contract (23,000,000 and VAT 2,300,000), made from its issue through the job.</summary>
    public static async Task<int> Contract(ApiFactory api, HttpClient client, Sale sale)
    {
        // Issues the full 23,000 units, so at the proforma fee of 1,000 the contract totals
        // 23,000,000, plus 10% VAT of 2,300,000.
        var issue = await StoreHouse(api, sale, 2, 23000);
        var answer = await client.PostAsJsonAsync("api/SalStoreHouse/StoreHouseToContract", new { storeHouseId = issue });
        // The new contract's key is read from the envelope's data field without checking
        // succeeded.
        return (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data").GetInt32();
    }

    /// <summary>A payment of the customer, due on the given day, of which the given part goes to the contract.</summary>
    public static async Task<int> Payment(ApiFactory api, Sale sale, long price, string dueDate, int? contract = null, long allocated = 0)
    {
        // Seeds a type 2 payment of the customer; TotalPrice is the whole amount, while any share
        // given to a contract is a separate detail row.
        var payment = new CasPortion { AccYear = 1403, FkfTreater = sale.Customer, FkfType = 2, Serial = "CHQ", ActionDate = "1403/09/28", PayoffDate = dueDate, TotalPrice = price };
        await api.Seed(payment);
        // Without a contract the payment stays unallocated, so its whole price remains open, as
        // the import test expects.
        if (contract != null)
            await api.Seed(new CasPortionDetail { FkfPortion = payment.PkfPortion, FkfContract = contract.Value, Price = allocated });
        return payment.PkfPortion;
    }

    /// <summary>
    /// Lets a test chain .Body() onto a PostAsJsonAsync or GetAsync call: it awaits the response,
    /// then parses its content as a JsonElement.
    /// </summary>
    public static async Task<JsonElement> Body(this Task<HttpResponseMessage> answer)
        => await (await answer).Content.ReadFromJsonAsync<JsonElement>();
}

/// <summary>
/// All tests share the api collection fixture and therefore one database, so assertions look rows
/// up by the keys the test itself created rather than counting whole tables.
/// </summary>
[Collection("api")]
public class SalesTests(ApiFactory api)
{
    [Fact]
    public async Task ProformaToOrderCommand_makes_an_order_of_the_proforma_once()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);

        // The first call returns the new order's key in data; the second call on the same proforma
        // must be refused, so at most one order is made per proforma.
        var order = (await client.PostAsJsonAsync("api/Orders/ProformaToOrder", new { proformaId = sale.Proforma }).Body()).GetProperty("data").GetInt32();
        var again = await client.PostAsJsonAsync("api/Orders/ProformaToOrder", new { proformaId = sale.Proforma }).Body();

        var saved = await api.Read(db => db.Set<SalSaleOrder>().Include(o => o.SalSaleOrderDetails).SingleAsync(o => o.PkfSaleOrder == order));
        // The order takes the customer treater through the proforma's contact and also takes the
        // proforma's payoff date; its goods line keeps amount 23,000 and fee 1,000.
        Assert.Equal((sale.Proforma, sale.Customer, "1403/10/01"), (saved.FkfProforma!.Value, saved.FkfTreater!.Value, saved.PayoffDate));
        Assert.Equal((sale.Good, 23000.0, 1000.0), (saved.SalSaleOrderDetails.Single().FkfGood, saved.SalSaleOrderDetails.Single().Amount1, saved.SalSaleOrderDetails.Single().Fee));
        Assert.False(again.GetProperty("succeeded").GetBoolean());
        Assert.Equal("سفارش این پیش فاکتور قبلا ثبت شده است", again.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task ProformaToOrderCommand_requires_a_proforma_that_exists()
    {
        var client = await api.SignedInClient();
        // An empty body leaves proformaId unset, which fails validation with the
        // ProformaIdIsRequired key; a key with no row fails later with a not-defined message.
        var none = await client.PostAsJsonAsync("api/Orders/ProformaToOrder", new { }).Body();
        var unknown = await client.PostAsJsonAsync("api/Orders/ProformaToOrder", new { proformaId = 987654 }).Body();
        Assert.Equal("ProformaIdIsRequired", none.GetProperty("messages").GetString());
        Assert.Equal("پیش فاکتور تعریف نشده است", unknown.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task OrderToRequestGoodCommand_makes_a_pending_goods_request_of_the_order()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var order = (await client.PostAsJsonAsync("api/Orders/ProformaToOrder", new { proformaId = sale.Proforma }).Body()).GetProperty("data").GetInt32();

        // The goods request is built from the order made just above; the second call checks the
        // once-only rule on the same order.
        var request = (await client.PostAsJsonAsync("api/Orders/OrderToRequestGood", new { orderId = order }).Body()).GetProperty("data").GetInt32();
        var again = await client.PostAsJsonAsync("api/Orders/OrderToRequestGood", new { orderId = order }).Body();

        var saved = await api.Read(db => db.Set<CrmRequestGood>().Include(r => r.CrmRequestGoodDetails).SingleAsync(r => r.PkfCrmRequestGood == request));
        // FkfStatus 1 is the pending state the test name refers to; store, project and customer
        // come from the proforma behind the order.
        Assert.Equal((sale.Store, sale.Project, sale.Customer, 1), (saved.FkfStore, saved.FkfProject, saved.FkfTreater, saved.FkfStatus));
        Assert.Equal((sale.Good, 23000m), (saved.CrmRequestGoodDetails.Single().FkfGoods!.Value, saved.CrmRequestGoodDetails.Single().amountOrder1!.Value));
        Assert.Equal("درخواست کالای این سفارش قبلا ثبت شده است", again.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task OrderToRequestGoodCommand_refuses_an_unknown_order()
    {
        var client = await api.SignedInClient();
        var answer = await client.PostAsJsonAsync("api/Orders/OrderToRequestGood", new { orderId = 987654 }).Body();
        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        Assert.Equal("سفارش تعریف نشده است", answer.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task StoreHouseToContractCommand_makes_a_contract_priced_as_the_proforma_once()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        // Seeds an issue of 23,000 units tied to the proforma; the contract's prices come from the
        // proforma, not from the issue.
        var issue = await SalesSeed.StoreHouse(api, sale, 2, 23000);

        var contract = (await client.PostAsJsonAsync("api/SalStoreHouse/StoreHouseToContract", new { storeHouseId = issue }).Body()).GetProperty("data").GetInt32();
        var again = await client.PostAsJsonAsync("api/SalStoreHouse/StoreHouseToContract", new { storeHouseId = issue }).Body();

        var saved = await api.Read(db => db.Set<SalContract>().Include(c => c.SalContractDetails).SingleAsync(c => c.PkfContract == contract));
        var line = saved.SalContractDetails.Single();
        // Customer and payoff date come from the proforma and the driver name from the issue; Vat
        // is 10% of 23,000 × 1,000 = 23,000,000, which is 2,300,000.
        Assert.Equal((sale.Customer, "1403/10/01", "Hassan K", 2300000L), (saved.FkfTreater!.Value, saved.PayoffDate, saved.DriverName, saved.Vat!.Value));
        // On the line, TotalPrice 23,000,000 is amount times fee, and TotalPriceVatTax is the
        // line's VAT, the same 2,300,000 as the header's Vat.
        Assert.Equal((23000m, 1000.0, 23000000L, 2300000.0), (line.Amount1, line.Fee, line.TotalPrice, line.TotalPriceVatTax));
        // A UidContract is generated, and the PDF tests later match the stored document's UId
        // against it.
        Assert.NotNull(saved.UidContract);
        Assert.Equal("فاکتور این حواله انبار قبلا ثبت شده است", again.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task StoreHouseToContractCommand_requires_a_store_house_document()
    {
        var client = await api.SignedInClient();
        // An id of zero counts as missing, so the required-field key comes back rather than the
        // not-defined message.
        var none = await client.PostAsJsonAsync("api/SalStoreHouse/StoreHouseToContract", new { storeHouseId = 0 }).Body();
        var unknown = await client.PostAsJsonAsync("api/SalStoreHouse/StoreHouseToContract", new { storeHouseId = 987654 }).Body();
        Assert.Equal("StoreHouseIdIsRequired", none.GetProperty("messages").GetString());
        Assert.Equal("حواله انبار تعریف نشده است", unknown.GetProperty("messages").GetString());
    }

    [Fact]
    public async Task GetStockStoreHouseNumberingWithProformaQuery_gives_stock_and_what_open_proformas_reserve()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        // Seeds a receipt of 60,000 units; the open proforma reserves its 23,000, which leaves
        // 37,000 for sale.
        await SalesSeed.StoreHouse(api, sale, 1, 60000);

        // Filtering by store and goods key leaves a single row, because the goods code is unique
        // to this test.
        var rows = (await client.GetAsync($"api/SalStoreHouse/GetStockStoreHouseNumberingWithProforma?fkfStore={sale.Store}&fkfGood={sale.Good}").Body()).GetProperty("data");
        var row = Assert.Single(rows.EnumerateArray());
        Assert.Equal((sale.GoodCode, 60000.0, 23000.0, 37000.0),
            (row.GetProperty("goodCode").GetString(), row.GetProperty("amount1").GetDouble(), row.GetProperty("proformaAmount1").GetDouble(), row.GetProperty("amountForSale1").GetDouble()));

        // Issuing the proforma's 23,000 units takes them out of stock (60,000 − 23,000 = 37,000)
        // and ends the reservation, so proformaAmount1 drops to 0.
        await SalesSeed.StoreHouse(api, sale, 2, 23000);
        // This query filters by goodName, given the code; the seeded goods name contains the code,
        // so the same single row is found.
        rows = (await client.GetAsync($"api/SalStoreHouse/GetStockStoreHouseNumberingWithProforma?fkfStore={sale.Store}&goodName={sale.GoodCode}").Body()).GetProperty("data");
        row = Assert.Single(rows.EnumerateArray());
        Assert.Equal((37000.0, 0.0), (row.GetProperty("amount1").GetDouble(), row.GetProperty("proformaAmount1").GetDouble()));
    }

    [Fact]
    public async Task GetStockStoreHouseNumberingWithProformaQuery_requires_a_store()
    {
        var client = await api.SignedInClient();
        // Validation failures of this query come back in errorList, not in messages as with the
        // commands above.
        var answer = await client.GetAsync("api/SalStoreHouse/GetStockStoreHouseNumberingWithProforma?fkfStore=0").Body();
        Assert.Equal("شناسه انبار الزامی است", answer.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task TashimGetQuery_lists_the_customers_contracts_with_their_allocation_and_balance()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var contract = await SalesSeed.Contract(api, client, sale);
        // Seeds a payment of 10,000,000 with its own due date, all of it allocated to the
        // contract.
        await SalesSeed.Payment(api, sale, 10000000, "1403/09/30", contract, 10000000);

        // Asks, with typeId 1 and allExport, for this customer's contracts together with their
        // allocations.
        var rows = (await client.PostAsJsonAsync("api/Tashims/TashimGet", new { objParams = new { FkfTreater = sale.Customer, allExport = true }, typeId = 1 }).Body()).GetProperty("data");

        var row = Assert.Single(rows.EnumerateArray());
        // totalprice is the contract with VAT, 23,000,000 + 2,300,000 = 25,300,000; subtracting
        // the 10,000,000 allocated leaves 15,300,000. payoffDate is the payment's due date, not
        // the proforma's.
        Assert.Equal((contract, 25300000L, 10000000L, 15300000L, "1403/09/30"),
            (row.GetProperty("pkf").GetInt32(), row.GetProperty("totalprice").GetInt64(), row.GetProperty("totalPriceTashim").GetInt64(),
             row.GetProperty("mandehTashim").GetInt64(), row.GetProperty("payoffDate").GetString()));
        // The open balance gets the label checked here in tashkis, and mandeh repeats 15,300,000
        // as a string.
        Assert.Equal(("بدهکار", "15300000"), (row.GetProperty("tashkis").GetString(), row.GetProperty("mandeh").GetString()));
    }

    [Fact]
    public async Task TashimImportQuery_gives_the_listed_payments_of_the_contracts_customer()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var contract = await SalesSeed.Contract(api, client, sale);
        // Seeds two unallocated payments of the same customer; only the first one is named in
        // imports.
        var listed = await SalesSeed.Payment(api, sale, 5000000, "1403/10/02");
        await SalesSeed.Payment(api, sale, 7000000, "1403/10/03");

        // With allImport false the result holds only the listed imports, so the 7,000,000 payment
        // is left out.
        var rows = (await client.PostAsJsonAsync("api/Tashims/TashimImport",
            new { input = new { pkfContract = contract, allImport = false, imports = new[] { new { pkf = listed, fkfType = 2 } } } }).Body()).GetProperty("data");
        var unknown = await client.PostAsJsonAsync("api/Tashims/TashimImport", new { input = new { pkfContract = 987654, imports = Array.Empty<object>() } }).Body();

        var row = Assert.Single(rows.EnumerateArray());
        // None of the listed payment is allocated, so its open balance equals its full 5,000,000.
        Assert.Equal((listed, 5000000L, 5000000L), (row.GetProperty("pkf").GetInt32(), row.GetProperty("totalPrice").GetInt64(), row.GetProperty("mandehTashim").GetInt64()));
        Assert.Equal("فاکتور یافت نشد", unknown.GetProperty("errorList")[0].GetString());
    }

    /// <summary>
    /// Each case pairs a job with the DocumentType it stores and the title its PDF must show.
    /// </summary>
    [Theory]
    [InlineData("GenDocumentCreateContractDoc", "فاکتور", "Sale invoice")]
    [InlineData("GenDocumentCreateContractDocPorterage", "بارنامه", "Carrying bill")]
    [InlineData("GenDocumentCreateContractOrderNoDoc", "حواله فاکتور", "Invoice order numbers")]
    public async Task GenDocumentCreateContractDocCommands_store_the_contract_as_a_pdf(string job, string documentType, string title)
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);
        var contract = await SalesSeed.Contract(api, client, sale);

        var document = (await client.PostAsJsonAsync($"api/GenDocuments/{job}", new { pkfContract = contract }).Body()).GetProperty("data").GetInt32();

        var saved = await api.Read(db => db.Set<GenDocument>().SingleAsync(d => d.PkfDocument == document));
        var uid = await api.Read(db => db.Set<SalContract>().Where(c => c.PkfContract == contract).Select(c => c.UidContract).SingleAsync());
        // The stored document points at the contract through UidContract and the salContract table
        // name, and FileSize records the byte length of FileScan.
        Assert.Equal((uid, documentType, "salContract", saved.FileScan!.Length), (saved.UId, saved.DocumentType, saved.DocumentReferenceTableName, saved.FileSize!.Value));
        // Literal text in a PDF sits in parentheses, so each check wraps the expected text in
        // them.
        var text = PdfText(saved.FileScan);
        Assert.StartsWith("%PDF", Encoding.ASCII.GetString(saved.FileScan, 0, 4));
        Assert.Contains($"({title})", text);
        Assert.Contains($"({sale.GoodCode})", text);
        // The contract PDF names the customer treater by its code and name.
        Assert.Contains("(Customer: C-9 Acme Co)", text);
    }

    [Fact]
    public async Task GenDocumentCreateContractDocCommand_refuses_an_unknown_contract()
    {
        var client = await api.SignedInClient();
        var answer = await client.PostAsJsonAsync("api/GenDocuments/GenDocumentCreateContractDoc", new { pkfContract = 987654 }).Body();
        Assert.Equal("فاکتور تعریف نشده است", answer.GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task GenDocumentCreateProformaDocCommand_stores_the_proforma_as_a_pdf()
    {
        var client = await api.SignedInClient();
        var sale = await SalesSeed.Proforma(api);

        var document = (await client.PostAsJsonAsync("api/GenDocuments/GenDocumentCreateProformaDoc", new { pkfProforma = sale.Proforma }).Body()).GetProperty("data").GetInt32();

        var saved = await api.Read(db => db.Set<GenDocument>().SingleAsync(d => d.PkfDocument == document));
        // Unlike contract documents, the proforma document is referenced by its key in
        // FkfDocumentReference.
        Assert.Equal(("پیش فاکتور", "salProforma", sale.Proforma), (saved.DocumentType, saved.DocumentReferenceTableName, saved.FkfDocumentReference));
        var text = PdfText(saved.FileScan!);
        Assert.Contains($"({sale.GoodCode})", text);
        // The proforma PDF names the customer by the contact's name and family, not by the
        // treater.
        Assert.Contains("(Customer: Ali Rezaei)", text);
        Assert.Contains("(Project: Dam project)", text);
    }

    /// <summary>The text of a PDF's deflated streams (PDFsharp writes Latin text as it is).</summary>
    private static string PdfText(byte[] pdf)
    {
        // Latin1 maps each byte to exactly one char, so indexes found in the string are also byte
        // offsets into pdf.
        var raw = Encoding.Latin1.GetString(pdf);
        var text = new StringBuilder();
        // Visits every stream whose dictionary closes right before the stream keyword; the marker
        // is 10 chars long, so the data begins at at + 10.
        for (var at = raw.IndexOf(">>\nstream\n"); at >= 0; at = raw.IndexOf(">>\nstream\n", at + 1))
        {
            var start = at + 10;
            // Each stream is read as zlib data, from just after the marker up to the next
            // endstream.
            using var inflated = new ZLibStream(new MemoryStream(pdf, start, raw.IndexOf("endstream", start) - start), CompressionMode.Decompress);
            // Streams that are not zlib data throw InvalidDataException and are skipped; the text
            // of all other streams is joined in file order.
            try { text.Append(new StreamReader(inflated, Encoding.Latin1).ReadToEnd()); }
            catch (InvalidDataException) { }
        }
        return text.ToString();
    }
}
