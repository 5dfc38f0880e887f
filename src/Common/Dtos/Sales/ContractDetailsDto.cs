/*
 * Contract line with quantities, fee, discount, VAT values and an attached goodsDto; vat,
 * totalPrice and goodVat are read-only values derived from the stored fields.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class ContractDetailsDto
{
    public int pkfContractDetail { get; set; }
    public double amount1 { get; set; }
    public double amount2 { get; set; } = 0;
    public double fee { get; set; }
    public int calcBase { get; set; } = 1;
    public double feeAgreement { get; set; } = 0;
    public bool estimate { get; set; } = true;

    public string? CRMvalidityDate { get; set; }
    public string? CRMvaliditTime { get; set; }
    public int? CRMdiscountDay { get; set; } = 0;
    public int? CRMusance { get; set; } = 0;

    public int fkfGood { get; set; }
    public int discount { get; set; }

    public long? vat
    {
        // Uses totalPriceVatTax when it is set, otherwise totalPriceVatSide, otherwise 0, so the
        // result is never null; tax 50 with side 30 gives 50, and tax null with side 30 gives 30.
        get => totalPriceVatTax ?? totalPriceVatSide ?? 0;
    }

    public int rowId { get; set; }
    public goodsDto goods { get; set; }

    public ErrorTypeDto ErrorType { get; set; }
    public long? discountP { get; set; }
    public long? totalPriceVatTax { get; set; }
    public long? totalPriceVatSide { get; set; }

    public double? totalPrice
    {
        // Multiplies fee by amount1 only and ignores amount2, discount and VAT; for example, fee
        // 2.5 with amount1 4 gives 10.
        get => fee * amount1;
    }

    public bool? isDeleted { get; set; }

    public double goodVat
    {
        get
        {
            // Returns 0 when no goods is attached, so a line without goods contributes no VAT
            // rate.
            if (goods != null)
                return goods.vatTax;

            return 0;
        }
    }
}

public class goodsDto
{
    public string goodCode { get; set; }
    public string goodName { get; set; }
    public double vatTax { get; set; }
}
