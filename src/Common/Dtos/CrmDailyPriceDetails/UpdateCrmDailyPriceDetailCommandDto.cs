/*
 * Detail update input. It adds the parent list key, the detail key and a nullable editing user to
 * all the create fields. It re-implements IMapFrom, so calls through the interface use its own
 * Mapping.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails
{
    public class UpdateCrmDailyPriceDetailCommandDto : CreateCrmDailyPriceDetailCommandDto, IMapFrom<CRMDailyPriceDetail>
    {
        /// <summary>
        /// A private field behind methods, so JSON neither binds nor writes it; null means no
        /// editor set.
        /// </summary>
        private int? editUser;
        public int FkfCrmDailyPrice { get; set; }
        public int PkfCRMDailyPriceDetail { get; set; }

        public int? GetEditUser()
        {
            return editUser;
        }
        public void SetEditUser(int? value)
        {
            this.editUser = value;
        }

        /// <summary>
        /// Hides the base Mapping. Because the interface is re-implemented on this class, the
        /// interface call resolves here, and the map uses the update type with its extra keys.
        /// </summary>
        public void Mapping(Profile profile) =>
         profile.CreateMap<UpdateCrmDailyPriceDetailCommandDto, CRMDailyPriceDetail>()
           .ReverseMap();
    }
}
