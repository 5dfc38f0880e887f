using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A line of a goods package, pointing at its parent goods.
/// </summary>
public class SalGoodsPackageDetail
{
    [Key]
    public int PkfGoodsPackageDetail { get; set; }
    public int FkfParentGoods { get; set; }

    [ForeignKey(nameof(FkfParentGoods))]
    public virtual SalGoods? ParentGoods { get; set; }
}
