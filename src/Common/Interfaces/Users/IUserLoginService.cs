/*
 * Signs in either with a credentials DTO or with a user id alone and no password, both returning a
 * Response-wrapped login result.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Users;

namespace CrmWebApi.Application.Common.Interfaces.Users;

public interface IUserLoginService
{
    Response<UserLoginResponseDto> SignIn(UserLoginDto user);
    Response<UserLoginResponseDto> SignInWithoutPass(int userId);
}
