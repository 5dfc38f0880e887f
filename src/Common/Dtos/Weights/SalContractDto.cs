/*
 * Shapes for a contract with its lines, and a reduced pair for weight data. SalContractDto holds
 * header fields, each noted with the SQL column type it mirrors, and a list of
 * SalContractDetailDto lines. ContractWeightDto holds just the contract key and a list of
 * ContractDetailWeightDto lines with dates, driver fields and two amounts. All line lists start
 * empty, not null. Two computed strings on the header turn the finance-condition flags into fixed
 * text.
 */
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Dtos.Weights;

/// <summary>
/// Value-type members not marked nullable, such as pkfContract, feeCurrency and usance, hold zero
/// when no value is given rather than null.
/// </summary>
public class SalContractDto
{
    public Guid? uidContract { get; set; } // nvarchar(100)
    public int? FkfProforma { get; set; } // int
    public int? FkfPorterage { get; set; } // int
    public string? outPutNo { get; set; } // nvarchar(200)
    public string? outPutNoDate { get; set; } // nvarchar(200)
    public string? plaqueNo { get; set; } // nvarchar(50)
    public string? driverName { get; set; } // nvarchar(100)
    public string? driverTell { get; set; } // nvarchar(20)
    public string? driverNationalCode { get; set; } // nvarchar(20)
    public int pkfContract  { get; set; } // int
    public int? FkfContractType { get; set; } // int
    public string? contractType { get; set; } // nvarchar(200)
    public int? accYear { get; set; } // int
    public int? serial { get; set; } // int
    public int? FkfBuyContract { get; set; } // int
    public int? FkfTreater { get; set; } // int
    public string? treaterCode { get; set; } // nvarchar(100)
    public string? treaterName { get; set; } // nvarchar(300)
    public string? treaterAddress { get; set; } // nvarchar(200)
    public string? storeCode { get; set; } // nvarchar(100)
    public string? storeName { get; set; } // nvarchar(200)
    public int? FkfStore { get; set; } // int
    public string? storeNo { get; set; } // nvarchar(300)
    public string? contractNo { get; set; } // nvarchar(200)
    public int? FkfCurrency { get; set; } // int
    public int? FkfStatus { get; set; } // int
    public int? FkfCreateUser { get; set; } // int
    public int? FkfEditUser { get; set; } // int
    public int? FkfFinalUser { get; set; } // int
    /// <summary>
    /// SQL Server float is eight bytes by default, so it maps to C# double here and in the line
    /// classes.
    /// </summary>
    public double feeCurrency { get; set; } // float
    /// <summary>
    /// nchar(100) is fixed width, so values read from such columns, here and in editUser and
    /// createDate, come padded with trailing spaces to 100 characters.
    /// </summary>
    public string? finalUser { get; set; } // nchar(100)
    public int? sanadTempNo { get; set; } // int
    public string? proformaDate { get; set; } // nvarchar(100)
    public string? proformaSerial { get; set; } // nvarchar(100)
    public string? editUser { get; set; } // nchar(100)
    public string? editDate { get; set; } // nvarchar(100)
    public string? finalDate { get; set; } // nvarchar(100)
    public string? createDate { get; set; } // nchar(100)
    public string? NoCar { get; set; } // nvarchar(200)
    public string? weightDate { get; set; } // nvarchar(200)
    public string? payoffDate { get; set; } // nvarchar(200)
    public string? contractDate { get; set; } // nvarchar(200)
    public string? memo { get; set; } // nvarchar(500)
    public int usance { get; set; } // int
    public string? seller { get; set; } // nvarchar(50)
    public int? FkfSeller { get; set; } // int
    public string? getCondition { get; set; } // nvarchar(200)
    public string? payCondition { get; set; } // nvarchar(250)
    public string? contractTypeBuy { get; set; } // nvarchar(300)
    /// <summary>
    /// bigint columns map to long, covering values past the int range.
    /// </summary>
    public long? addressNo { get; set; } // bigint
    public long? vat { get; set; } // bigint
    /// <summary>
    /// One header to many lines; the empty initial list lets lines be added without a null check.
    /// </summary>
    public List<SalContractDetailDto> contractDetail { get; set; } = [] ; // نسبت یک به چند
    /// <summary>
    /// Tri-state flags where null, false and true differ, though the computed texts below treat
    /// null like false.
    /// </summary>
    public bool? HasCut { get; set; }
    public bool? CutFinanceCondition { get; set; }
    public bool? ExitFinanceCondition { get; set; }
    
    /// <summary>
    /// Gives the fixed text only when CutFinanceCondition is exactly true; false and null both give
    /// an empty string.
    /// </summary>
    public string eventualCutDesc => CutFinanceCondition != true ? "" : "مشروط بر شد دارد";
    /// <summary>
    /// Same rule for ExitFinanceCondition: true gives the text, false or null give an empty string.
    /// </summary>
    public string eventualDesc => ExitFinanceCondition != true ? "" : "مشروط خروج دارد";
}

/// <summary>
/// Line item held in SalContractDto.contractDetail, mirroring a line row's columns.
/// </summary>
public class SalContractDetailDto
{
    public int? FkfPorterage { get; set; } // int
    public int FkfContract { get; set; } // int
    public string? outPutNo { get; set; } // nvarchar(200)
    public string? plaqueNo { get; set; } // nvarchar(50)
    public string? driverName { get; set; } // nvarchar(100)
    public string? driverTell { get; set; } // nvarchar(20)
    public string? driverNationalCode { get; set; } // nvarchar(20)
    public int pkfContractDetail  { get; set; } // int
    public double ? vatSide { get; set; } // float
    public int? point { get; set; } // int
    public int? coverWeight { get; set; } // int
    public string? orderNo { get; set; } // nvarchar(200)
    public string? orderNo2 { get; set; } // nvarchar(200)
    public string? summaryAddress { get; set; } // nvarchar(400)
    public int? FKFGoodType { get; set; } // int
    public int? FkfCategory { get; set; } // int
    public string? goodCode { get; set; } // nvarchar(100)
    public string? goodType { get; set; } // nvarchar(200)
    public double? totalprice2 { get; set; } // float
    /// <summary>
    /// totalprice, totalprice2 and totalPrice below are three distinct members, since C# names are
    /// case-sensitive; the first two are double? and the last is long.
    /// </summary>
    public double? totalprice { get; set; } // float
    public int commisinFee { get; set; } // int
    public double fee2 { get; set; } // float
    public int? FkfBuy { get; set; } // int
    public int? FkfUnit1 { get; set; } // int
    public string? groupGood1 { get; set; } // nvarchar(255)
    public string? groupGood2 { get; set; } // nvarchar(255)
    /// <summary>
    /// decimal keeps numeric(18,2) values exact to two places, unlike the double members used for
    /// float columns.
    /// </summary>
    public decimal? discount { get; set; } // numeric(18,2)
    public int? FKFGroupGood1 { get; set; } // int
    public int? FKFGroupGood2 { get; set; } // int
    public int? FkfUnit2 { get; set; } // int
    /// <summary>
    /// decimal(18,3) keeps three exact decimal places; the other amount and weight members use the
    /// same type.
    /// </summary>
    public decimal amount1 { get; set; } // decimal(18,3)
    public string? getDate { get; set; } // nvarchar(100)
    public int carCount { get; set; } // int
    public string? getNo { get; set; } // nvarchar(200)
    public int? FkfBuyContract { get; set; } // int
    /// <summary>
    /// tinyint maps to byte, so values run from 0 to 255.
    /// </summary>
    public byte? FkfcalcBase { get; set; } // tinyint
    public string? calcBase { get; set; } // nvarchar(256)
    public int? FkfGoods { get; set; } // int
    /// <summary>
    /// Nullable bit column, so null stays apart from false.
    /// </summary>
    public bool? estimate { get; set; } // bit
    public double? feeCur { get; set; } // float
    public decimal weightPost  { get; set; } // decimal(18,3)
    public decimal weightLossPersent  { get; set; } // decimal(18,3)
    public decimal weightLoss  { get; set; } // decimal(18,3)
    public string? goodName { get; set; } // nvarchar(200)
    public string? unit1 { get; set; } // nvarchar(50)
    public string? unit2 { get; set; } // nvarchar(50)
    public decimal amount2 { get; set; } // decimal(18,3)
    public long totalPrice { get; set; } // bigint
    public int fkfCalBase { get; set; } // int
    public long discountP { get; set; } // bigint
    public double fee { get; set; } // float
    public double totalPriceVatTax { get; set; } // float
    public double vatTax { get; set; } // float
    public double totalPriceVatSide { get; set; } // float
    public double feeAgreement { get; set; } // float
    public string? memo { get; set; } // nvarchar(max)
    
}

/// <summary>
/// Reduced contract holding only its key and its weight-related lines.
/// </summary>
public class ContractWeightDto
{
    public int pkfContract { get; set; } // int
    
    public List<ContractDetailWeightDto> contractDetail { get; set; } = [] ; // نسبت یک به چند
}

/// <summary>
/// Each line carries both its own key and pkfContract, and keeps its dates as strings like the full
/// DTOs.
/// </summary>
public class ContractDetailWeightDto
{
    public int pkfContractDetail  { get; set; } // int
    public int pkfContract { get; set; } // int
    public string? payoffDate { get; set; } // nvarchar(200)
    public string? contractDate { get; set; } // nvarchar(200)
    public string? outPutNo { get; set; } // nvarchar(200)
    public string? driverTell { get; set; } // nvarchar(20)
    public string? driverName { get; set; } // nvarchar(100)
    public string? driverNationalCode { get; set; } // nvarchar(20)
    /// <summary>
    /// Both amounts are decimal(18,3), non-nullable, so a line with no value reads as zero.
    /// </summary>
    public decimal amount1 { get; set; } // decimal(18,3)
    public decimal amount2 { get; set; } // decimal(18,3)
}
