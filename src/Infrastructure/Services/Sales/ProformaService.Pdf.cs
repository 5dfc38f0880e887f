/*
 * Builds the proforma's PDF from two Dapper queries on the context's connection and passes both
 * results to PdfSheet.Render. The first query reads the header with contact, store and project
 * names, and the second reads the lines with goods and store names. An unknown proforma raises
 * ApplicationException before the lines are read.
 */
using Dapper;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class ProformaService
{
    /// <summary>
    /// The proforma as a PDF: its header (customer, store, project, dates, terms) and its lines with quantities,
    /// fees and discounts.
    /// </summary>
    public async Task<byte[]> ExportPdfDocument(int pkfProforma, int pkfEmployee, string rootPath)
    {
        var connection = context.Database.GetDbConnection();
        // The untyped query gives a dynamic row, so p.serial and the other fields are resolved by
        // column name at run time. The project shows the treater's full name, or its name when the
        // full name is null.
        var p = await connection.QueryFirstOrDefaultAsync(
            @"select p.serial, p.accyear, p.proformadate, p.payoffdate, p.usance, p.address, p.memo,
                     trim(concat(c.name, ' ', c.family)) as contact, s.storename, coalesce(t.fullname, t.name) as project
              from salproforma p
              left join crmcontact c on c.pkfcontact = p.fkfcontact
              left join salstore s on s.pkfstore = p.fkfstore
              left join gentreater t on t.pkftreater = p.fkfproject
              where p.pkfproforma = @pkfProforma", new { pkfProforma })
            ?? throw new ApplicationException(string.Format(Messages.Errors.IsNotDefined, "پیش فاکتور"));
        // Lines come in key order; a missing goods or store row leaves those cells empty.
        var lines = await connection.QueryAsync(
            @"select g.goodcode, g.goodname, s.storename, d.amount1, d.amount2, d.fee, d.discountp, d.feeagreement
              from salproformadetail d
              left join salgoods g on g.pkfgood = d.fkfgoods
              left join salstore s on s.pkfstore = d.fkfstore
              where d.fkfproforma = @pkfProforma
              order by d.pkfproformadetail", new { pkfProforma });
        // Each row array must list its values in the same order as the eight column titles.
        return PdfSheet.Render("Proforma",
            [("Serial", p.serial), ("Year", p.accyear), ("Date", p.proformadate), ("Customer", p.contact), ("Store", p.storename),
             ("Project", p.project), ("Due date", p.payoffdate), ("Usance", p.usance), ("Address", p.address), ("Memo", p.memo),
             ("Printed by employee", pkfEmployee)],
            ["Code", "Goods", "Store", "Amount 1", "Amount 2", "Fee", "Discount", "Agreed fee"],
            lines.Select(l => new object?[] { l.goodcode, l.goodname, l.storename, l.amount1, l.amount2, l.fee, l.discountp, l.feeagreement }));
    }
}
