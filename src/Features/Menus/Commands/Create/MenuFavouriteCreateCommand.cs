/*
 * Requests a new menu favourite from its DTO; the response carries a MenuFavourite entity.
 */
using CrmWebApi.Application.Common.Dtos.MenuFavourites;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.Menus.Commands.Create;

public record MenuFavouriteCreateCommand(MenuFavouriteCreateDto MenuFavouriteCreateDto) : IRequest<Response<MenuFavourite>>;
