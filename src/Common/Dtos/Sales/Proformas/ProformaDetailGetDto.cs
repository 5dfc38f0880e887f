/*
 * Read shape of a proforma detail row that is mapped to and from the SalProformaDetail entity with
 * AutoMapper.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using ProformaDetail = CrmWebApi.Domain.Entities.SalProformaDetail;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaDetailGetDto : ProformaDetailDto, IMapFrom<ProformaDetail>
    {
        public double goodVat { get; set; }
        /// <summary>
        /// Receives an AutoMapper Profile; CreateMap with ReverseMap registers the map in both
        /// directions, matching members by name.
        /// </summary>
        public void Mapping(Profile profile)
        {
            profile.CreateMap<ProformaDetailGetDto, ProformaDetail>().ReverseMap();
        }
        public string unitName1 { get; set; } = string.Empty;
        public string unitName2 { get; set; } = string.Empty;
    }
}
