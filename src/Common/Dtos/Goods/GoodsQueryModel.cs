/*
 * One good's data: the same fields GoodsFilter can test, plus two units, VAT and two amounts. Its
 * doubles are nullable, so missing values stay null.
 */
namespace CrmWebApi.Application.Common.Dtos.Goods
{
    public class GoodsQueryModel
    {
        public int pkfGood { get; set; }
        public string goodCode { get; set; }
        public string goodName { get; set; }
        public string goodsMatter { get; set; }
        public string groupGood1 { get; set; }
        public string tag { get; set; }

        public string unit1 { get; set; }
        public string unit2 { get; set; }

        public double? vatTax { get; set; }
        public double? amount1 { get; set; }
        public double? amount2 { get; set; }
    }
}
