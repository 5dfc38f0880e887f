/*
 * Returns every bank, untracked, ordered by RowPrint and then by key, so banks with equal print
 * positions still come in a fixed order. Only the key and the name are projected.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Application.Common.Interfaces.Services.Banks;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Banks;

/// <summary>
/// The banks (GenBank) in their print order.
/// </summary>
public class GenBankService(CrmDbContext context) : IGenBankService
{
    public List<GenBankDto> GetBankList()
        => context.Set<GenBank>().AsNoTracking().OrderBy(b => b.RowPrint).ThenBy(b => b.PkfBank)
            .Select(b => new GenBankDto { pkfBank = b.PkfBank, bank = b.Bank }).ToList();
}
