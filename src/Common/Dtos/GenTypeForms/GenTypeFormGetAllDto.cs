/*
 * Read shape of a form type: its key, TypeForm text and FkfSystem. It is marked
 * IMapFrom<GenTypeForm> and defines no Mapping method of its own.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenTypeForms
{
    public class GenTypeFormGetAllDto : IMapFrom<GenTypeForm>
    {
        public int PkfTypeForm { get; set; }
        public string TypeForm { get; set; }
        public int FkfSystem { get; set; }

    }
}
