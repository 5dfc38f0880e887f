/*
 * Pairs a goods id with a GoodsName string.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class SalGoodsDto
    {
        public int PkfSalGoods { get; set; }
        public string GoodsName { get; set; }

    }
}
