/*
 * Menu item with routing and display fields. It nests child items in Childrens, so a whole menu
 * can be sent as a tree. Type and AppOrder are bytes, which limits them to 0 through 255.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.Menus
{
    public class MenuGetDto : IMapFrom<Menu>
    {
        public int Id { get; set; }
        public string FkfSystem { get; set; }
        public string Title { get; set; }
        public string Path { get; set; }
        public string IconType { get; set; }
        public string Icon { get; set; }
        public string Component { get; set; }
        public byte Type { get; set; }
        public byte AppOrder { get; set; }
        public int? ParentId { get; set; }
        public bool DefaultAccess { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can add children without checking for null.
        /// </summary>
        public List<MenuGetDto> Childrens { get; set; } = new List<MenuGetDto>();
    }
}
