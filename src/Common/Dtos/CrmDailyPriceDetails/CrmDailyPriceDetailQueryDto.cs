/*
 * Detail query result with its own key, its parent list key, and the inherited create audit
 * fields. It has single Fee and Discount values, whereas the create DTO carries Fee1, Fee2,
 * Discount1 and Discount2.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails
{
    public class CrmDailyPriceDetailQueryDto : CreateAuditableDto, IMapFrom<CRMDailyPriceDetail>
    {
        public int PkfCRMDailyPriceDetail { get; set; }
        public int FkfCrmDailyPrice { get; set; }
        public int FkfGood { get; set; }
        public int FkfStore { get; set; }
        public int FkfProject { get; set; }
        public int? Usance { get; set; }
        public int? UsanceWeight { get; set; }
        /// <summary>
        /// Required int, while Usance, UsanceWeight and Discount are nullable.
        /// </summary>
        public int SalableInventory { get; set; }
        public int Fee { get; set; }
        public int? Discount { get; set; }
    }
}
