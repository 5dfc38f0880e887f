/*
 * Login request holding a user name and password as record members.
 */
namespace CrmWebApi.Application.Common.Dtos.Users;

public record UserLoginDto(string userName, string password);
