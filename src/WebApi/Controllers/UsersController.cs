/*
 * Login endpoints: Login is open to unauthenticated callers and wraps the posted credentials in a
 * query. LoginWithoutPass takes its query directly and has no [AllowAnonymous] of its own.
 */
using CrmWebApi.Application.Common.Dtos.Users;
using CrmWebApi.Application.Features.Users.Queries;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class UsersController : ApiControllerBase
{
    [AllowAnonymous]
    [HttpPost]
    public async Task<Response<UserLoginResponseDto>> Login(UserLoginDto user)
        => await Mediator.Send(new UserLoginQuery(user));

    [HttpPost]
    public async Task<Response<UserLoginResponseDto>> LoginWithoutPass(UserLoginWithoutPassQuery query)
        => await Mediator.Send(query);
}
