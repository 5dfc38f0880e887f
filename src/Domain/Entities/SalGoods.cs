using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A goods item of one accounting year (table salgoods).
/// </summary>
public class SalGoods
{
    [Key]
    public int PkfGood { get; set; }
    public string? GoodCode { get; set; }
    public string? GoodName { get; set; }
    public int? FKFGroupGood1 { get; set; }
    public int? FKFGroupGood2 { get; set; }
    public int? FKFGroupGood3 { get; set; }
    public int? FkfGoodsMatter { get; set; }
    public double VatTax { get; set; }
    public int AccYear { get; set; }
}
