/*
 * Two sale order shapes. SaleOrderCreateDto holds the header and detail lines. SaleOrderDto
 * extends it with pkfSaleOrder and editDate, so an existing order carries every create field.
 * SaleOrderDetail has no initializer and is null until set.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class SaleOrderDto : SaleOrderCreateDto
    {

        public int pkfSaleOrder { get; set; }
        public string editDate { get; set; }

    }


    public class SaleOrderCreateDto
    {


        public string orderDate { get; set; }
        public int serial { get; set; }
        public int usance { get; set; }
        public string payoffDate { get; set; }
        public bool weight { get; set; }
        public string address { get; set; }
        public long addressNo { get; set; }
        /// <summary>
        /// FkfTreaterTafzili and FkfTreater further down are two independent ids.
        /// </summary>
        public int FkfTreaterTafzili { get; set; }
        public int FkfSeller { get; set; }
        public int FkfProject { get; set; }
        public int FkfCity { get; set; }
        public string memo { get; set; }
        public string getter { get; set; }
        public string storeNo { get; set; }
        public int? FkfEmployee { get; set; }
        public List<SaleOrderDetailDto> SaleOrderDetail { get; set; }
        public int FkfStore { get; set; }
        public int FkfTreater { get; set; }

    }
}
