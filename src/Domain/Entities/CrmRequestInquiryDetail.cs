/*
 * One goods line of an inquiry, with two amounts, requested, buy and final fees, and separate calc
 * bases in CalcBase and CalcBaseSupplier.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CrmRequestInquiryDetail
{
    [Key]
    public int PkfCrmRequestInquiryDetail { get; set; }

    public int FkfCrmRequestInquiry { get; set; }

    public int FkfGoods { get; set; }

    public decimal Amount1 { get; set; }

    public decimal Amount2 { get; set; }

    /// <summary>
    /// The fees are doubles, while the amounts above them are decimals.
    /// </summary>
    public double RequestedFee { get; set; }

    public double BuyFee { get; set; }

    public double FinalFee { get; set; }

    public int CalcBase { get; set; }

    public int CalcBaseSupplier { get; set; }

    public string? Memo { get; set; }

    /// <summary>
    /// Navigation to the SalGoods row keyed by FkfGoods.
    /// </summary>
    [ForeignKey(nameof(FkfGoods))]
    public virtual SalGoods? Goods { get; set; }
}
