/*
 * Creates parties and their bank-account rows, lists parties of an accounting type and year,
 * computes the next numeric party code, and titles a party's bank accounts. Inserts save
 * immediately through the context and return the generated key. Reads use no-tracking queries, and
 * the filtered list is projected through AutoMapper's configuration.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CrmWebApi.Application.Features.TreaterAccountNumbers.Commands.Create;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;
using Party = General.Entity.Treater;

namespace CrmWebApi.Infrastructure.Services.Treaters;

/// <summary>
/// Parties (table gentreater) of an accounting year and their bank accounts.
/// </summary>
public class TreaterService(CrmDbContext context, IMapper mapper) : ITreaterService
{
    public Response<int> Insert(TreaterCreateDto command)
    {
        // Title, category, tafzili kind, city and part texts are copied at insert time through
        // Find, one lookup per id. An id with no row leaves the text null, and later renames of
        // those rows do not reach this party. A null Famile leaves fullName ending in a space.
        var treater = new Party
        {
            treaterCode = command.Code, name = command.Name, famile = command.Famile, fullName = $"{command.Name} {command.Famile}",
            nameEN = command.NameEN, famileEN = command.FamileEN, aliasName = command.AliasName, zipCode = command.ZipCode,
            regNumber = command.RegNumber, manager = command.Manager, tel = command.Tel, mobile = command.Mobile, fax = command.Fax,
            mail = command.Mail, url = command.Url, reagent = command.Reagent, identityCode = command.IdentityCode,
            messageMobile = command.MessageMobile, economicCode = command.EconomicCode, registrationNo = command.RegistrationNo,
            address = command.Address, memo = command.Description, mandatoryT2 = command.mandatoryT2, mandatoryT3 = command.mandatoryT3,
            accYear = command.AccYear, type = command.AccountTypeId, FKFTreaterTypeAccounting = command.TreaterTypeAccountingId,
            FkfTitle = command.TitleId, title = context.Set<GenTitle>().Find(command.TitleId)?.Title,
            FkfCategory = command.CategoryId, category = context.Set<GenCategory>().Find(command.CategoryId)?.Category,
            FKFKindTafzili = command.AccKindTafziliId, kindTafzili = context.Set<AccKindTafzili>().Find(command.AccKindTafziliId)?.KindTafzili,
            FkfMoein = command.MoeinId, FkfCity = command.CityId, city = context.Set<GenCity>().Find(command.CityId)?.TitleCity,
            FkfPart = command.PartId, PartTitle = context.Set<Part>().Find(command.PartId)?.PartTitle,
            IsActive = true, active = true
        };
        context.Add(treater);
        context.SaveChanges();
        return new Response<int>(treater.pkfTreater);
    }

    /// <summary>The parties of the type and year whose code or name holds the filter text (all of them without one).</summary>
    public List<TreaterDto> Gets(int treaterTypeAccountingId, int accYearId, string filterStr)
        => context.Set<Party>().AsNoTracking()
            .Where(t => t.FKFTreaterTypeAccounting == treaterTypeAccountingId && t.accYear == accYearId)
            .Where(t => string.IsNullOrEmpty(filterStr) || t.treaterCode!.Contains(filterStr) || t.fullName!.Contains(filterStr)
                || t.aliasName!.Contains(filterStr))
            .OrderBy(t => t.treaterCode)
            .ProjectTo<TreaterDto>(mapper.ConfigurationProvider).ToList();

    /// <summary>The next free numeric code among the parties of the type and year, 1 for the first.</summary>
    public string GetCode(int treaterTypeAccountingId, int accYearId)
    {
        // Loads every code of the type and year into memory, because the numeric maximum is taken
        // in C#.
        var codes = context.Set<Party>().AsNoTracking()
            .Where(t => t.FKFTreaterTypeAccounting == treaterTypeAccountingId && t.accYear == accYearId)
            .Select(t => t.treaterCode).ToList();
        // Non-numeric codes count as 0, and DefaultIfEmpty yields "1" when the type and year have
        // no parties. For example, codes "7", "12" and "A3" give "13", and "007" alone gives "8",
        // so leading zeros are lost.
        return (codes.Select(c => long.TryParse(c, out var code) ? code : 0).DefaultIfEmpty(0).Max() + 1).ToString();
    }

    /// <summary>
    /// Throws at call time; no party lookup by key is available here.
    /// </summary>
    public TreaterDto GetById(int pkfTreater) => throw new NotSupportedException();

    /// <summary>The party's bank accounts, each titled by its bank and its account, card and IBAN numbers.</summary>
    public List<PublicReturnDto> TreaterAccountNumberByPkfTreater(int pkfTreater)
        => (from account in context.Set<TreaterAccountNumber>().AsNoTracking()
            join bank in context.Set<GenBank>() on account.FkfBank equals bank.PkfBank into banks
            from bank in banks.DefaultIfEmpty()
            where account.FkfTreater == pkfTreater
            orderby account.PkfTreaterAccountNumber
            select new { account.PkfTreaterAccountNumber, Bank = bank == null ? null : bank.Bank, account.AccountNO, account.CardNo, account.IBAN })
            .AsEnumerable()
            .Select(a => new PublicReturnDto
            {
                Id = a.PkfTreaterAccountNumber,
                Title = string.Join(" - ", new[] { a.Bank, a.AccountNO, a.CardNo, a.IBAN }.Where(s => !string.IsNullOrEmpty(s)))
            }).ToList();

    public int AddTreaterAccountNumber(CreateTreaterAccountNumberCommandDto accountData)
    {
        // Only the ids and numbers given are stored. The bank title used by
        // TreaterAccountNumberByPkfTreater is joined at read time.
        var account = new TreaterAccountNumber
        {
            FkfTreater = accountData.PkfTreater, FkfBank = accountData.PkfBank,
            IBAN = accountData.IBAN, CardNo = accountData.CardNo, AccountNO = accountData.AccountNO
        };
        context.Add(account);
        // Saves immediately. The returned key is read after SaveChanges has filled it in.
        context.SaveChanges();
        return account.PkfTreaterAccountNumber;
    }
}
