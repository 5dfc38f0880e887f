/*
 * Generic base of the view proforma shapes. It holds the same header members as ProformaDto but
 * constrains TDetail to ProformaDetailViewDto, so view rows with a text calcBase can be carried.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public abstract class ProformaViewDto<TDetail> where TDetail : ProformaDetailViewDto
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
        /// Null until assigned, while serial, memo, address and banks default to empty strings.
        /// </summary>
        public List<TDetail> ProformaDetail { get; set; }
        public bool weight { get; set; }
        public int deliveryMethodBaseInfo { get; set; }

    }
}
