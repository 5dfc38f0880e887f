/*
 * Immutable record carrying a token, its expiration time and a refresh token.
 */
namespace CrmWebApi.Application.Common.Dtos.ActivityStatus;

public record ActivityStatusResponseDto(
    string Token,
    DateTime Expiration,
    string RefreshToken
);
