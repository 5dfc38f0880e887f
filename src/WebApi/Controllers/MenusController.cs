/*
 * Creates a menu favourite from the request and returns a MenuFavourite domain entity inside the
 * Response, not a dto.
 */
using CrmWebApi.Application.Features.Menus.Commands.Create;
using CrmWebApi.Domain.Entities;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class MenusController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<MenuFavourite>> MenuFavouriteCreate(MenuFavouriteCreateCommand command) => await Mediator.Send(command);
}
