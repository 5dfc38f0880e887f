/*
 * Adds three double amount pairs to the stock row, one value for each unit, labelled for sale,
 * proforma and for proforma; none of them is computed here.
 */
namespace CrmWebApi.Application.Common.Dtos.SalStoreHouse;

public class GetStockStoreHouseNumberingWithProformaDto : GetStockStoreHouseNumberingDto
{
    public double AmountForSale1 { get; set; }
    public double AmountForSale2 { get; set; }
    public double ProformaAmount1 { get; set; }
    public double ProformaAmount2 { get; set; }
    public double AmountForProforma1 { get; set; }
    public double AmountForProforma2 { get; set; }
}
