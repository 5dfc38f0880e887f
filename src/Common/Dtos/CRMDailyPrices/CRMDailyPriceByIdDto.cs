/*
 * Daily price list with its detail rows. AutoMapper fills the details from the entity's
 * CRMDailyPriceDetails through the detail DTO's own map. The accounting year sits in a private
 * field behind get and set methods, so System.Text.Json does not serialize or bind it.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    public class CRMDailyPriceByIdDto : IMapFrom<CRMDailyPrice>
    {
        /// <summary>
        /// Not a property, so neither AutoMapper nor JSON set it; it is written only through
        /// SetAccYear.
        /// </summary>
        private int accYear;
        public string serial { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string ValidityFromDate { get; set; } = string.Empty;
        public string ValidityFromTime { get; set; } = string.Empty;

        /// <summary>
        /// Starts null (the null! suppresses the warning) until the mapping fills it.
        /// </summary>
        public virtual List<CreateCrmDailyPriceDetailCommandDto> createCrmDailyPriceDetailCommandDtos { get; set; } = null!;

        /// <summary>
        /// It has no initializer, so it is null by default, unlike the From fields, which start
        /// empty; ValidityToTime behaves the same way.
        /// </summary>
        public string ValidityToDate { get; set; }

        public string ValidityToTime { get; set; }


        /// <summary>
        /// Each CRMDailyPriceDetail becomes a CreateCrmDailyPriceDetailCommandDto through the
        /// ReverseMap declared in that DTO; the other members match by name.
        /// </summary>
        public void Mapping(AutoMapper.Profile profile) => profile.CreateMap<CRMDailyPrice, CRMDailyPriceByIdDto>()
            .ForMember(d => d.createCrmDailyPriceDetailCommandDtos, o => o.MapFrom(s => s.CRMDailyPriceDetails));

        public int GetAccYear()
        {
            return accYear;
        }
        public void SetAccYear(int value)
        {
            this.accYear = value;
        }
    }
}
