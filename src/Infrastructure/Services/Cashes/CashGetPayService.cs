/*
 * Writes and checks cash receipts made from payment-request lines through EF. Each insert creates
 * a header and one cheque line. A delete removes one line, and removes the header too once it has
 * no other line. The cheque checks share the Cheques query. For example, validCheckNo accepts
 * "0012" but rejects "000" and an empty serial.
 */
using CrmWebApi.Application.Common.Interfaces.Services.Cashes;
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Cashes;

/// <summary>
/// Cash receipts (CasGetPay) and their cheques (CasGetPayDetail) made from payment-request lines.
/// </summary>
public class CashGetPayService(CrmDbContext context) : ICashGetPayService
{
    public bool DeleteCashGetPay(int pkfGetPay, int pkfGetPayDetail, int? pkfEmployee)
    {
        context.Set<CasGetPayDetail>().RemoveRange(context.Set<CasGetPayDetail>().Where(d => d.PkfGetPayDetail == pkfGetPayDetail));
        // This query reads the database, where the line removed above still exists until
        // SaveChanges, so that line is excluded by key. When no other line remains, the header is
        // removed as well, and both removals go in one save.
        if (!context.Set<CasGetPayDetail>().Any(d => d.FkfGetPay == pkfGetPay && d.PkfGetPayDetail != pkfGetPayDetail))
            context.Set<CasGetPay>().RemoveRange(context.Set<CasGetPay>().Where(g => g.PkfGetPay == pkfGetPay));
        context.SaveChanges();
        return true;
    }

    public (int PkfGetPay, int pkfGetPayDetails) InsertCashGetPay(CrmPayRequestDetailDto data, int? pkfEmployee)
    {
        // GetPayDate takes the cheque's serial date when there is one, else the pay date.
        var getPay = new CasGetPay
        {
            AccYear = data.CurrentCrmPayRequest.AccYear,
            GetPayDate = data.SerialDate ?? data.PayDate,
            FkfEmployee = pkfEmployee,
            Description = data.Description
        };
        context.Add(getPay);
        // The header is saved first so that its generated key can fill the line's FkfGetPay. Each
        // save commits separately, so if the second save throws, the header stays without a line.
        context.SaveChanges();
        var detail = new CasGetPayDetail
        {
            FkfGetPay = getPay.PkfGetPay,
            FkfCrmPayType = data.FkfCrmPayType,
            FkfBankTreater = data.FkfBankTreater,
            SerialNo = data.SerialNo,
            SerialDate = data.SerialDate,
            Price = data.Price
        };
        context.Add(detail);
        context.SaveChanges();
        return (getPay.PkfGetPay, detail.PkfGetPayDetail);
    }

    /// <summary>A cheque serial is a number (in any digits) other than 0.</summary>
    public bool validCheckNo(int fkfBankTreater, string serialNo)
        => serialNo.All(char.IsDigit) && serialNo.Any(c => char.GetNumericValue(c) > 0);

    /// <summary>True when another receipt of the year already holds the bank's cheque with this serial.</summary>
    public bool uniqeCheck(int fkfBankTreater, int pkfGetPayDetail, string serialNo, int accYear)
        => Cheques(fkfBankTreater, serialNo, accYear).Any(d => d.PkfGetPayDetail != pkfGetPayDetail);

    /// <summary>False when the bank's cheque with this serial has been cancelled in the year.</summary>
    public bool getStateCheck(int fkfBankTreater, string serialNo, int accYear)
        => !Cheques(fkfBankTreater, serialNo, accYear).Any(d => d.IsCanceled);

    /// <summary>
    /// The header is joined to filter by accounting year. The query is only composed here, and the
    /// Any in each caller runs it in the database. uniqeCheck excludes the line's own key, so a
    /// saved line does not clash with itself.
    /// </summary>
    private IQueryable<CasGetPayDetail> Cheques(int fkfBankTreater, string serialNo, int accYear)
        => from d in context.Set<CasGetPayDetail>()
           join g in context.Set<CasGetPay>() on d.FkfGetPay equals g.PkfGetPay
           where d.FkfBankTreater == fkfBankTreater && d.SerialNo == serialNo && g.AccYear == accYear
           select d;
}
