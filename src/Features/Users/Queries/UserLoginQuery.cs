/*
 * MediatR query that signs a user in. The handler hands the login DTO to IUserLoginService.SignIn
 * and returns its Response unchanged.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Users;
using MediatR;
using CrmWebApi.Application.Common.Interfaces.Users;
using System.Threading.Tasks;
using System.Threading;

namespace CrmWebApi.Application.Features.Users.Queries;

public record UserLoginQuery(UserLoginDto user):IRequest<Response<UserLoginResponseDto>>;


public class UserLoginQueryHandler:IRequestHandler<UserLoginQuery, Response<UserLoginResponseDto>>
{
    private readonly IUserLoginService _userService;

    public UserLoginQueryHandler(IUserLoginService userService)
    {
        _userService = userService;
    }

    public async Task<Response<UserLoginResponseDto>> Handle(UserLoginQuery request, CancellationToken cancellationToken)
    {
        // The service builds the whole Response. The method awaits nothing, so the result comes
        // back as an already-completed task.
        return _userService.SignIn(request.user);
    }
}
