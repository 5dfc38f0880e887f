/*
 * Saves a user's menu favourite through the shared unit of work; every other IMenuService member
 * here throws NotSupportedException on any call.
 */
using CrmWebApi.Application.Common.Dtos.MenuFavourites;
using CrmWebApi.Application.Common.Dtos.Menus;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Menus;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Infrastructure.Services.Menus;

public class MenuService(ISadraUnitOfWork unitOfWork) : IMenuService
{
    public async Task AddFavourite(MenuFavourite menuFavourite, CancellationToken cancellationToken = default)
    {
        // Insert queues the favourite and the Commit after it writes it. The cancellation token
        // reaches only Commit, so cancelling can stop the write but not the queuing.
        unitOfWork.MenuFavourite.Insert(menuFavourite);
        await unitOfWork.Commit(cancellationToken);
    }

    public Task<List<MenuGetDto>> GetMenu(string apps) => throw new NotSupportedException();
    public Task RemoveFavourite(MenuFavourite menuFavourite, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    public Task<List<MenuFavouritesGetDto>> GetMenuFavourites(int userId, CancellationToken cancellationToken) => throw new NotSupportedException();
}
