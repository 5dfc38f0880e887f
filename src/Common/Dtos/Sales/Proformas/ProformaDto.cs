/*
 * Generic base of the proforma payload shapes: header fields plus a list of detail rows of type
 * TDetail, which must derive from ProformaDetailDto. The create, update and get shapes each fix
 * TDetail to their own detail class.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public abstract class ProformaDto<TDetail> where TDetail : ProformaDetailDto
    {
        public int PkfProforma { get; set; }
        public int FkfCRMDailyPrice { get; set; }
        public int fkfContact { get; set; }
        public int FkfGoods { get; set; }
        public int accYear { get; set; }
        public string serial { get; set; } = "";
        public double vat { get; set; }
        public string memo { get; set; } = "";
        public string address { get; set; } = "";
        public string banks { get; set; } = string.Empty;
        public int FkfProject { get; set; }
        public int FkfStore { get; set; }
        public string payoffDate { get; set; }
        public int? UserId { get; set; }
        public int? pkfEmployee { get; set; }
        public int usance { get; set; }
        public bool isLegal { get; set; }
        /// <summary>
        /// No initializer, so the detail list is null until set. Only serial, memo, address and
        /// banks default to empty strings.
        /// </summary>
        public List<TDetail> ProformaDetail { get; set; }
        public bool weight { get; set; }
        public int deliveryMethodBaseInfo { get; set; }


    }
}
