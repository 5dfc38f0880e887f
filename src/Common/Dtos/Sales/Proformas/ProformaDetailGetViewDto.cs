/*
 * View-side counterpart of ProformaDetailGetDto. It builds on ProformaDetailViewDto, where
 * calcBase is a string beside an int FkfCalcBase, and is mapped to and from SalProformaDetail.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using ProformaDetail = CrmWebApi.Domain.Entities.SalProformaDetail;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaDetailGetViewDto : ProformaDetailViewDto, IMapFrom<ProformaDetail>
    {
        public double goodVat { get; set; }
        public void Mapping(Profile profile)
        {
            // Registers the map between ProformaDetailGetViewDto and ProformaDetail, in both
            // directions.
            profile.CreateMap<ProformaDetailGetViewDto, ProformaDetail>().ReverseMap();
        }
        /// <summary>
        /// Unit names default to empty strings, so they are not null unless set to null.
        /// </summary>
        public string unitName1 { get; set; } = string.Empty;
        public string unitName2 { get; set; } = string.Empty;
    }
}
