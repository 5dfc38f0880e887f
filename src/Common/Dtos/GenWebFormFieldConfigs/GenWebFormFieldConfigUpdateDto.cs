/*
 * Editable settings of one field config, including its own key and fkfWebFormConfig. Unlike the
 * read DTO, it declares no IMapFrom and has no EditedDateTime.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Common.Dtos.GenWebFormFieldConfigs
{
    public class GenWebFormFieldConfigUpdateDto
    {
        public int PkfWebFormFieldConfig { get; set; }
        public int fkfWebFormConfig { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool IsSystem { get; set; }
        public bool IsVisible { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsReadOnly { get; set; }
        public string DefaultValue { get; set; }
        public int? OrderBy { get; set; }

        /// <summary>
        /// JsonIgnore keeps EditedUser out of JSON bodies, so after deserialization it stays null
        /// until code sets it.
        /// </summary>
        [JsonIgnore]
        public int? EditedUser { get; set; }
    }
}
