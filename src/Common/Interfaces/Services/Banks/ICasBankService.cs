/*
 * Bank contract that lists banks for a year and returns a long remaining float for one treater in
 * that year.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Services.Banks;

public interface ICasBankService
{
    List<BankDto> GetBankList(int accYear);
    long GetRemaindedFloatByPkfTreater(int accYear, int PkfTreater);
}
