/*
 * Immutable record carrying a token, its expiration time and a refresh token.
 */
namespace CrmWebApi.Application.Common.Dtos.Activity;

public record ActivityReportResponseDto(
    string Token,
    DateTime Expiration,
    string RefreshToken
); 
