/*
 * Handles MenuFavouriteCreateCommand by building a MenuFavourite from the DTO's MenuId and UserId
 * with the entity's Create factory. It passes the entity and the cancellation token to the menu
 * service's AddFavourite. It then returns that same instance in a Response. IMapper is only handed
 * to the base class and is not used here.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Menus;
using CrmWebApi.Application.Common.Interfaces.Services.Menus;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.Menus.Commands.Create;

public class MenuFavouriteCreateCommandHandler
    : BaseRequestHandler<MenuFavouriteCreateCommand, Response<MenuFavourite>>
{
    private readonly IMenuService menuService;
    public MenuFavouriteCreateCommandHandler(IMenuService menuService, IMapper mapper) : base(mapper)
    {
        this.menuService = menuService;
    }
    protected override async Task<Response<MenuFavourite>> HandleRequestAsync(MenuFavouriteCreateCommand input, CancellationToken cancellationToken)
    {
        var menuFavourite = MenuFavourite.Create(input.MenuFavouriteCreateDto.MenuId, input.MenuFavouriteCreateDto.UserId);
        await menuService.AddFavourite(menuFavourite, cancellationToken);
        return new Response<MenuFavourite>(menuFavourite);
    }
}
