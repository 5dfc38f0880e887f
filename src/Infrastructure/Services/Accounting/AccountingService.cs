using CrmWebApi.Application.Common.Dtos.Accountings;
using CrmWebApi.Application.Common.Interfaces.Services.Accounting;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Accounting;

/// <summary>
/// The chart of accounts of one accounting year: detail-account kinds, and subsidiary accounts (moein) with
/// their general ledger account (kol); a moein's full code is its kol's code followed by its own.
/// </summary>
public class AccountingService(CrmDbContext context) : IAccountingService
{
    public List<KindTafziliDto> GetKindTafzilis(int accYearId)
        => context.Set<AccKindTafzili>().AsNoTracking().Where(k => k.AccYear == accYearId).OrderBy(k => k.KindTafziliCode)
            .Select(k => new KindTafziliDto
            {
                PkfKindTafzili = k.PkfKindTafzili, KindTafzili = k.KindTafzili, KindTafziliCode = k.KindTafziliCode,
                AccYear = k.AccYear, OldPkf = k.OldPkf, KindTafziliEn = k.KindTafziliEn
            }).ToList();

    public List<MoeinDto> GetMoeins(int accYearId)
        => context.Set<AccMoein>().AsNoTracking().Where(m => m.AccYear == accYearId)
            .OrderBy(m => m.Kol!.KolCode).ThenBy(m => m.MoeinCode)
            .Select(m => new MoeinDto
            {
                pkf = m.PkfMoein, pkfMoein = m.PkfMoein, moeinCode = m.MoeinCode, moeinName = m.MoeinName,
                code = m.Kol!.KolCode + m.MoeinCode, name = m.MoeinName, groupCode = m.Kol.GroupCode,
                accYear = m.AccYear, FkfKol = m.FkfKol, kolCode = m.Kol.KolCode, kolName = m.Kol.KolName
            }).ToList();
}
