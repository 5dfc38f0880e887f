using CrmWebApi.Application.Common.Interfaces.Services.Helpers;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Helpers;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// The price of a proforma or contract line. Its quantity is amount1 for calc base 1, else amount2. An agreed
/// fee (feeAgreement) below the fee makes the difference the discount; otherwise discountP plus discountPercent
/// of the gross price is. totalPrice (and totalPriceAfterDiscount) is the price after discount, VAT apart;
/// vat is the goods' VAT rate (percent) of it.
/// </summary>
public class FeeCalculatorFromFeeAgreement(CrmDbContext context) : IFeeCalculatorFromFeeAgreement
{
    public async Task<ProformaCalcDto> GetCalculationForFee(ProformaCalcInputDto input)
    {
        var amount = input.calcBase == 1 ? input.amount1 : input.amount2;
        var fee = input.fee > 0 ? input.fee : input.feeAgreement;
        var gross = fee * amount;
        var discount = input.feeAgreement > 0 && input.feeAgreement < fee
            ? (fee - input.feeAgreement) * amount
            : input.discountP + gross * input.discountPercent / 100;
        var total = (long)Math.Round(gross - discount);
        var vatTax = await context.Set<SalGoods>().Where(g => g.PkfGood == input.fkfGood).Select(g => g.VatTax).FirstOrDefaultAsync();
        return new ProformaCalcDto
        {
            amount1 = input.amount1,
            amount2 = input.amount2,
            fee = fee,
            discountP = (long)Math.Round(discount),
            totalDiscount = discount,
            totalPriceAfterDiscount = total,
            totalPrice = total,
            vat = (long)Math.Round(total * vatTax / 100),
        };
    }
}
