/*
 * Prints a contract as a PDF in one of three layouts chosen by the print type. Each layout is
 * built from GetContractById's header and lines and drawn by PdfSheet.Render. Every layout starts
 * with the same six header fields, then adds its own fields and columns. The work runs
 * synchronously, and the bytes come back in a completed task.
 */
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class SaleService
{
    /// <summary>
    /// The contract as a PDF, in one of three layouts: the invoice (lines with prices and totals), the carrying
    /// bill (driver and car, lines with quantities) or the invoice without goods prices (lines with their order
    /// numbers and quantities).
    /// </summary>
    public Task<byte[]> ExportPdfDocument(int pkfContract, int pkfEmployee, string rootPath, ContractPrintType contractPrintType)
    {
        // GetContractById returns null for an unknown key, which becomes an ApplicationException
        // here.
        var c = GetContractById(pkfContract) ?? throw new ApplicationException(string.Format(Messages.Errors.IsNotDefined, "فاکتور"));
        var lines = c.contractDetail;
        // Interpolation writes a null code or name as nothing, so the customer or store may show
        // only a name or only a code.
        List<(string, object?)> header = [("Serial", c.serial), ("Year", c.accYear), ("Date", c.contractDate),
            ("Customer", $"{c.treaterCode} {c.treaterName}"), ("Address", c.treaterAddress), ("Store", $"{c.storeCode} {c.storeName}")];
        // Any print type other than the two named ones gets the invoice layout. Its total with VAT
        // adds each line's price and VAT, e.g. 1,000,000 + 90,000 and 500,000 + 45,000 give
        // 1,635,000.
        var file = contractPrintType switch
        {
            ContractPrintType.CarryingBill => PdfSheet.Render("Carrying bill",
                [.. header, ("Output no", c.outPutNo), ("Plaque", c.plaqueNo), ("Driver", c.driverName),
                 ("Driver tel", c.driverTell), ("Driver national code", c.driverNationalCode), ("Printed by employee", pkfEmployee)],
                ["Code", "Goods", "Amount 1", "Amount 2"],
                lines.Select(l => new object?[] { l.goodCode, l.goodName, l.amount1, l.amount2 })),
            ContractPrintType.InvoiceWithoutCommodity => PdfSheet.Render("Invoice order numbers",
                [.. header, ("Output no", c.outPutNo), ("Store no", c.storeNo), ("Printed by employee", pkfEmployee)],
                ["Code", "Goods", "Order no", "Amount 1", "Amount 2"],
                lines.Select(l => new object?[] { l.goodCode, l.goodName, l.orderNo, l.amount1, l.amount2 })),
            _ => PdfSheet.Render("Sale invoice",
                [.. header, ("Due date", c.payoffDate), ("Usance", c.usance), ("Seller", c.seller),
                 ("Proforma", c.proformaSerial), ("Memo", c.memo), ("VAT", c.vat), ("Total with VAT", lines.Sum(l => l.totalPrice + l.totalPriceVatTax)),
                 ("Printed by employee", pkfEmployee)],
                ["Code", "Goods", "Amount 1", "Amount 2", "Fee", "Discount", "Price", "VAT"],
                lines.Select(l => new object?[] { l.goodCode, l.goodName, l.amount1, l.amount2, l.fee, l.discountP, l.totalPrice, l.totalPriceVatTax })),
        };
        return Task.FromResult(file);
    }
}
