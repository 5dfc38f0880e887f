using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A line of a goods package, pointing at its parent goods and at the child goods it holds.
/// </summary>
public class SalGoodsPackageDetail
{
    [Key]
    public int PkfGoodsPackageDetail { get; set; }
    public int FkfParentGoods { get; set; }
    public int FkfGoods { get; set; }

    [ForeignKey(nameof(FkfParentGoods))]
    public virtual SalGoods? ParentGoods { get; set; }
    [ForeignKey(nameof(FkfGoods))]
    public virtual SalGoods? Goods { get; set; }
}
