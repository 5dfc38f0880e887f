/*
 * Cash receipt contract that inserts a receipt and its detail from a pay-request detail, returning
 * both new keys. It also deletes by those keys and validates cheques, identified by bank treater
 * and serial number, for a given year.
 */
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

namespace CrmWebApi.Application.Common.Interfaces.Services.Cashes;

public interface ICashGetPayService
{
    bool DeleteCashGetPay(int pkfGetPay, int pkfGetPayDetail, int? pkfEmployee);

    (int PkfGetPay, int pkfGetPayDetails) InsertCashGetPay(CrmPayRequestDetailDto data,
        int? pkfEmployee);

    bool validCheckNo(int fkfBankTreater, string serialNo);

    bool uniqeCheck(int fkfBankTreater, int pkfGetPayDetail, string serialNo, int accYear);

    bool getStateCheck(int fkfBankTreater, string serialNo, int accYear);
}
