using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Interfaces.Services.Tashims;
using CrmWebApi.Infrastructure.Persistence;
using Dapper;

namespace CrmWebApi.Infrastructure.Services.Tashims;

/// <summary>
/// The allocation of customers' payments to their contracts. Only the member a job calls is written.
/// </summary>
public class TashimService(CrmDbContext context) : ITashimService
{
    /// <summary>
    /// A customer's balance up to a date (Persian, inclusive): its contracts with VAT less its payments.
    /// tashkis says which side it stands on (debtor, creditor, or settled), mandeh its size.
    /// </summary>
    public TreaterRemainDto GetTreaterRemainded(int pkfTreater, string date = "9999/99/99")
    {
        var balance = context.Database.GetDbConnection().ExecuteScalar<long>(
            @"select coalesce((select sum(d.totalprice + round(d.totalpricevattax)::bigint)
                               from salcontract c join salcontractdetail d on d.fkfcontract = c.pkfcontract
                               where c.fkftreater = @pkfTreater and coalesce(c.contractdate, '') <= @date), 0)
                   - coalesce((select sum(p.totalprice) from casportion p
                               where p.fkftreater = @pkfTreater and coalesce(p.actiondate, '') <= @date), 0)",
            new { pkfTreater, date });
        var side = balance > 0 ? "بدهکار" : balance < 0 ? "بستانکار" : "بی حساب";
        return new TreaterRemainDto(side, Math.Abs(balance).ToString());
    }

    public void Delete(int pkf, int fkfType) => throw new NotSupportedException();
    public void Save(List<PortionDataDto> selectedImportRows, List<PortionDataDto> selectedExportRows, int accyear) => throw new NotSupportedException();
}
