/*
 * Login reply carrying a token, its expiration time and a refresh token.
 */
namespace CrmWebApi.Application.Common.Dtos.Users;

public record UserLoginResponseDto(string Token, DateTime Expiration, string RefreshToken);
