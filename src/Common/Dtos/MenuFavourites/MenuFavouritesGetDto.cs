/*
 * Read model for a user's menu favourite flag, marked IMapFrom<MenuFavourite> so it can be filled
 * from that entity.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.MenuFavourites
{
    public class MenuFavouritesGetDto : IMapFrom<MenuFavourite>
    {
        public int Id { get; set; }
        public int MenuId { get; set; }
        public bool IsFavourite { get; set; }
        public int UserId { get; set; }
    }
}
