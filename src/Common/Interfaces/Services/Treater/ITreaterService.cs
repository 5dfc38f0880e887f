/*
 * Treater records: insert one, list them by accounting type, year and a filter string, read one by
 * key, get a code for a type and year, and list or add account numbers.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Features.TreaterAccountNumbers.Commands.Create;

namespace CrmWebApi.Application.Common.Interfaces.Services.Treater;
public interface ITreaterService
{
    Response<int> Insert(TreaterCreateDto command);
    List<TreaterDto> Gets(int treaterTypeAccountingId, int accYearId, string filterStr);
    string GetCode(int treaterTypeAccountingId, int accYearId);
    TreaterDto GetById(int pkfTreater);
    List<PublicReturnDto> TreaterAccountNumberByPkfTreater(int pkfTreater);
    int AddTreaterAccountNumber(CreateTreaterAccountNumberCommandDto accountData);

}
