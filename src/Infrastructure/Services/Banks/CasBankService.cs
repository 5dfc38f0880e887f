/*
 * Lists an accounting year's bank accounts joined to their banks. The rows are loaded untracked
 * and ordered by account id. The DTOs are then built in memory, each titled "bank - account name",
 * with the key and account name set through the DTO's setter methods.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Application.Common.Interfaces.Services.Banks;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Banks;

/// <summary>
/// The company's bank accounts (casbank) of an accounting year, each titled by its bank and account name.
/// </summary>
public class CasBankService(CrmDbContext context) : ICasBankService
{
    public List<BankDto> GetBankList(int accYear)
    {
        // The inner join drops any account whose FkfBank matches no bank.
        var rows = (from account in context.Set<CasBank>().AsNoTracking()
                    join bank in context.Set<GenBank>() on account.FkfBank equals bank.PkfBank
                    where account.AccYear == accYear
                    orderby account.PkfBank
                    select new { account, bank.Bank }).ToList();
        // The DTOs are built after ToList, so the setter methods run in memory and not inside the
        // query. For example, bank "B" and account "Main" give the title "B - Main".
        return rows.Select(row =>
        {
            var dto = new BankDto { PkfBankTreater = row.account.FkfTreater, Title = $"{row.Bank} - {row.account.AccountName}", Mandeh = row.account.Mandeh };
            dto.SetPkfBank(row.account.PkfBank);
            dto.SetAccountName(row.account.AccountName);
            return dto;
        }).ToList();
    }

    public long GetRemaindedFloatByPkfTreater(int accYear, int PkfTreater) => throw new NotSupportedException();
}
