/*
 * Declares menu reads and favourite edits: GetMenu takes one apps string, favourites are added or
 * removed as MenuFavourite entities, and they are listed per user id.
 */
using CrmWebApi.Application.Common.Dtos.MenuFavourites;
using CrmWebApi.Application.Common.Dtos.Menus;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Services.Menus;

public interface IMenuService
{
    Task<List<MenuGetDto>> GetMenu(string apps);
    Task AddFavourite(MenuFavourite menuFavourite, CancellationToken cancellationToken = default);
    Task RemoveFavourite(MenuFavourite menuFavourite, CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike the add and remove calls, this token has no default, so callers must pass one.
    /// </summary>
    Task<List<MenuFavouritesGetDto>> GetMenuFavourites(int userId, CancellationToken cancellationToken);
}
