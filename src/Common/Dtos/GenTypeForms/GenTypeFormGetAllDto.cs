using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenTypeForms
{
    /// <summary>
    /// Unlike the other DTOs here, it implements no IMapFrom interface.
    /// </summary>
    public class GenTypeFormGetAllDto
    {
        public int PkfTypeForm { get; set; }
        public string TypeForm { get; set; }
        public int FkfSystem { get; set; }

    }
}
