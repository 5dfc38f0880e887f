/*
 * Settings of one field in a web form: name, caption, system, visible, mandatory and read-only
 * flags, default value, and nullable OrderBy, EditedUser and EditedDateTime. This class is the
 * item type of GenWebFormConfigGetAllDto's list.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenWebFormFieldConfigs
{
    public class GenWebFormFieldConfigGetAllDto : IMapFrom<GenWebFormFieldConfig>
    {
        public int PkfWebFormFieldConfig { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool IsSystem { get; set; }
        public bool IsVisible { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsReadOnly { get; set; }
        public string DefaultValue { get; set; }
        public int? OrderBy { get; set; }
        public int? EditedUser { get; set; }
        public DateTime? EditedDateTime { get; set; }
    }
}
