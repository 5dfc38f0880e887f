/*
 * Stock row for one goods item in a store and project: codes and names, two unit names with the
 * matching Amount1 and Amount2, and VatTax and Relevance, both defaulting to 0.
 */
namespace CrmWebApi.Application.Common.Dtos.SalStoreHouse;

public class GetStockStoreHouseNumberingDto
{
    public int FkfGood { get; set; }

    public int FkfStore { get; set; }
    public int FkfProject { get; set; }
    public string GoodCode { get; set; } = string.Empty;
    public string GoodName { get; set; } = string.Empty;

    public string StoreName { get; set; } = string.Empty;
    public string UnitName1 { get; set; } = string.Empty;
    public string UnitName2 { get; set; } = string.Empty;
    public double Amount1 { get; set; }
    public double Amount2 { get; set; }
    public double VatTax { get; set; } = 0;
    public int Relevance { get; set; } = 0;
}
