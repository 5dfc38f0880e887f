/*
 * Input for one daily price detail row: good, store and project keys, terms, inventory, fees,
 * discounts and inventory validity dates. It also inherits the create audit fields. Its map to
 * CRMDailyPriceDetail runs in both directions. CRMDailyPriceByIdDto relies on the reverse
 * direction for its detail list.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails
{
    public class CreateCrmDailyPriceDetailCommandDto : CreateAuditableDto, IMapFrom<CRMDailyPriceDetail>
    {
        public int FkfGood { get; set; }
        public int FkfStore { get; set; }
        public int FkfProject { get; set; }
        public int? Usance { get; set; }
        public int? UsanceWeight { get; set; }
        public int SalableInventory { get; set; }
        /// <summary>
        /// Fee1 is a required int, but Fee2 and both discounts are nullable, so only the first unit
        /// must be priced.
        /// </summary>
        public int Fee1 { get; set; }
        public int? Fee2 { get; set; }
        public int? Discount1 { get; set; }
        public int? Discount2 { get; set; }
        public string Description { get; set; }
        public string validityDateInventoryStart { get; set; }
        public string validityDateInventoryEnd { get; set; }



        /// <summary>
        /// ReverseMap adds the entity to DTO direction, and CRMDailyPriceByIdDto uses it to build
        /// its detail list.
        /// </summary>
        public void Mapping(Profile profile) =>
           profile.CreateMap<CreateCrmDailyPriceDetailCommandDto, CRMDailyPriceDetail>()
             .ReverseMap();

    }
}
