/*
 * Turns a store-house document into one sale contract. It loads the document with its lines,
 * rejects a missing document, an empty one or one already linked to a contract, and then reads the
 * document's proforma, which may be absent. It builds the contract header from the document with
 * the proforma as fallback, then prices each document line through the fee calculator using the
 * proforma line of the same goods. A first commit stores the contract and gives it its key. A
 * second commit writes that key back onto the document and onto the matching proforma lines. The
 * date provider and fee calculator are resolved from the service provider on each call.
 */
using CrmWebApi.Application.Common.Interfaces.Services.Helpers;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class StoreHouseService
{
    /// <summary>
    /// The sale contract of a store-house document: its customer, store, project, driver and lines, priced as
    /// the same goods' line of the document's proforma (with that proforma's due date, usance and address);
    /// the proforma's lines of those goods are marked as contracted. Returns the contract's key. A document
    /// becomes one contract only.
    /// </summary>
    public async Task<int> SaveToContract(int id, int employeeId)
    {
        // Loads the details in the same query because both the emptiness check and the line loop
        // need them. An unknown key throws an ApplicationException built from the IsNotDefined
        // template.
        var storeHouse = await context.Set<SalStoreHouse>().Include(h => h.SalStoreHouseDetails).FirstOrDefaultAsync(h => h.PkfStoreHouse == id)
            ?? throw new ApplicationException(string.Format(Messages.Errors.IsNotDefined, "حواله انبار"));
        // Rejects an empty document before anything is written, so no contract without lines is
        // created.
        if (storeHouse.SalStoreHouseDetails.Count == 0)
            throw new ApplicationException(string.Format(Messages.Errors.AtLeastMustHaveOneDetail, "حواله انبار"));
        // A non-null FkfContract means an earlier call already committed a contract for this
        // document, so a second call throws instead of creating a duplicate.
        if (storeHouse.FkfContract != null)
            throw new ApplicationException(string.Format(Messages.Errors.XAlreadyRegistered, "فاکتور این حواله انبار"));

        // Yields null both when the document has no proforma key and when no proforma has that
        // key. Every later read of proforma uses ?. with a fallback, such as usance 0, fee 0 or
        // calc base 1.
        var proforma = await context.Set<SalProforma>().Include(p => p.SalProformaDetails).FirstOrDefaultAsync(p => p.pkfProforma == storeHouse.FkfProforma);
        // The same Persian date string becomes both ContractDate and CreateDate.
        var today = await services.GetRequiredService<IDateTimeProvider>().GetCurrentDatePersianAsync();
        var calculator = services.GetRequiredService<IFeeCalculatorFromFeeAgreement>();
        // May hold the same goods twice when two document lines share it. The Contains checks
        // below are unaffected by the repeat.
        var goodIds = storeHouse.SalStoreHouseDetails.Select(l => l.FkfGoods).ToList();
        // Goods absent from SalGoods are missing from this map, so GetValueOrDefault gives their
        // lines the type's default VatTax.
        var vatTaxes = await context.Set<SalGoods>().Where(g => goodIds.Contains(g.PkfGood)).ToDictionaryAsync(g => g.PkfGood, g => g.VatTax);
        // Serials are numbered per accounting year. The (int?) cast makes MaxAsync yield null
        // instead of throwing when the year has no contracts, so the first contract gets 1. With
        // serials up to 41, the new one gets 42.
        var serial = await context.Set<SalContract>().Where(c => c.AccYear == storeHouse.AccYear).MaxAsync(c => (int?)c.Serial) ?? 0;
        // The project falls back to the proforma's when the document has none. Proforma-only
        // fields, such as seller, payoff date, address and conditions, stay null without a
        // proforma.
        var contract = new SalContract
        {
            UidContract = Guid.NewGuid(),
            AccYear = storeHouse.AccYear,
            Serial = serial + 1,
            FkfContractType = 1,
            FkfStatus = 1,
            FkfProforma = storeHouse.FkfProforma,
            FkfStoreHouse = storeHouse.PkfStoreHouse,
            FkfTreater = storeHouse.FkfTreater,
            FkfProject = storeHouse.FkfProject ?? proforma?.FkfProject,
            FkfStore = storeHouse.FkfStore,
            FkfSeller = proforma?.FkfSeller,
            FkfPorterage = storeHouse.FkfPorterage,
            ContractDate = today,
            PayoffDate = proforma?.PayoffDate,
            Usance = proforma?.Usance ?? 0,
            TreaterAddress = proforma?.Address,
            AddressNo = proforma?.AddressNo,
            GetCondition = proforma?.GetCondition,
            PayCondition = proforma?.PayCondition,
            HasCut = proforma?.HasCut,
            CutFinanceCondition = proforma?.CutFinanceCondition,
            ExitFinanceCondition = proforma?.ExitFinanceCondition,
            OutPutNo = storeHouse.OutPutNo,
            OutPutNoDate = storeHouse.StoreHouseDate,
            PlaqueNo = storeHouse.PlaqueNo,
            DriverName = storeHouse.DriverName,
            DriverTell = storeHouse.DriverTell,
            DriverNationalCode = storeHouse.DriverNationalCode,
            Memo = storeHouse.Memo,
            FkfCreateUser = employeeId,
            CreateDate = today,
        };
        // Creates one contract line per document line, even when two document lines carry the same
        // goods.
        foreach (var line in storeHouse.SalStoreHouseDetails)
        {
            // Only the first proforma line of this goods sets the price. If the proforma lists the
            // goods twice, the later line is ignored here but is still marked at the end.
            var sold = proforma?.SalProformaDetails.FirstOrDefault(d => d.FkfGoods == line.FkfGoods);
            // Quantities come from the document, so the price follows what was delivered. A
            // CalcBase that is null, zero or negative becomes 1, both here and in FkfCalcBase.
            var price = await calculator.GetCalculationForFee(new ProformaCalcInputDto
            {
                amount1 = line.Amount1,
                amount2 = line.Amount2,
                calcBase = sold?.CalcBase is > 0 ? sold.CalcBase : 1,
                fee = (decimal)(sold?.Fee ?? 0),
                feeAgreement = sold?.FeeAgreement ?? 0,
                discountP = sold?.DiscountP ?? 0,
                discountPercent = sold?.DiscountPercent ?? 0,
                fkfGood = line.FkfGoods,
            });
            // Fee, discount, total and line VAT come from the calculator's result. Only the VAT
            // rate comes from the goods table.
            contract.SalContractDetails.Add(new SalContractDetail
            {
                FkfGoods = line.FkfGoods,
                FkfPorterage = storeHouse.FkfPorterage,
                Amount1 = line.Amount1,
                Amount2 = line.Amount2,
                Fee = (double)price.fee,
                FeeAgreement = (double)(sold?.FeeAgreement ?? 0),
                FkfCalcBase = sold?.CalcBase is > 0 ? sold.CalcBase : 1,
                DiscountP = price.discountP,
                TotalPrice = price.totalPrice,
                VatTax = vatTaxes.GetValueOrDefault(line.FkfGoods),
                TotalPriceVatTax = price.vat,
                OrderNo = line.OrderNo,
                Memo = line.Memo,
            });
        }
        // Each line's VAT is cast to long before summing, so any fraction is dropped line by line,
        // not from the total.
        contract.Vat = contract.SalContractDetails.Sum(d => (long)d.TotalPriceVatTax);
        context.Add(contract);
        // This commit must come first: PkfContract, which the next steps write into the document
        // and the proforma lines, is read only after it.
        await unitOfWork.Commit();

        storeHouse.FkfContract = contract.PkfContract;
        // The ?? [] turns a missing proforma into nothing to mark. Otherwise every proforma line
        // of a delivered goods is marked, including duplicates.
        foreach (var sold in proforma?.SalProformaDetails.Where(d => goodIds.Contains(d.FkfGoods)) ?? [])
            sold.FkfContract = contract.PkfContract;
        await unitOfWork.Commit();
        return contract.PkfContract;
    }
}
