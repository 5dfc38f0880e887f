/*
 * MediatR query that signs a user in by id alone. The handler passes UserId to
 * IUserLoginService.SignInWithoutPass and returns its Response as is.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Users;
using CrmWebApi.Application.Common.Interfaces.Users;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.Users.Queries
{
    public record UserLoginWithoutPassQuery(int UserId) : IRequest<Response<UserLoginResponseDto>>;


    /// <summary>
    /// Implements IRequestHandler directly, unlike the treater handlers, so it takes no mapper and
    /// does nothing beyond the service call.
    /// </summary>
    public class UserLoginWithoutPassQueryHandler : IRequestHandler<UserLoginWithoutPassQuery, Response<UserLoginResponseDto>>
    {
        private readonly IUserLoginService _userService;

        public UserLoginWithoutPassQueryHandler(IUserLoginService userService)
        {
            _userService = userService;
        }

        public async Task<Response<UserLoginResponseDto>> Handle(UserLoginWithoutPassQuery request, CancellationToken cancellationToken)
        {
            return _userService.SignInWithoutPass(request.UserId);
        }
    }
}
