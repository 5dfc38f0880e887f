/*
 * A line of a goods request: an optional goods key, two order amounts and two final amounts, all
 * nullable decimals, and a memo.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CrmRequestGoodDetail
{
    [Key]
    public int PkfCrmRequestGoodDetail { get; set; }

    public int FkfCrmRequestGood { get; set; }

    public int? FkfGoods { get; set; }

    public decimal? amountOrder1 { get; set; }

    public decimal? amountOrder2 { get; set; }

    public decimal? amountFinal1 { get; set; }

    public decimal? amountFinal2 { get; set; }

    public string? Memo { get; set; }
}
