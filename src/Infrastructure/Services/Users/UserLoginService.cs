/*
 * Signs a user in, either by user name and password or by user id alone. Both paths look the user
 * up in the user directory and share Issue. Issue builds an HMAC-SHA256 JWT from the Jwt:Issuer,
 * Jwt:Audience, Jwt:ExpireMinutes and Jwt:Key settings, and adds a random refresh token.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using CrmWebApi.Application.Common.Dtos.Users;
using CrmWebApi.Application.Common.Interfaces.Users;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using UserDirectory;

namespace CrmWebApi.Infrastructure.Services.Users;

/// <summary>
/// Checks a user against the user directory and issues a signed JWT carrying the user's ids as claims.
/// </summary>
public class UserLoginService(UserDirectory.UserDirectory directory, IConfiguration configuration) : IUserLoginService
{
    /// <summary>
    /// Claim type names under which Issue stores the user's ids as strings.
    /// </summary>
    public const string UserIdClaim = "UserId";
    public const string EmployeeIdClaim = "EmployeeId";
    public const string ContactIdClaim = "ContactId";

    public Response<UserLoginResponseDto> SignIn(UserLoginDto user)
        => Issue(directory.Find(user.userName, user.password));

    /// <summary>
    /// No password is checked; only the directory lookup by id decides whether a token is issued.
    /// </summary>
    public Response<UserLoginResponseDto> SignInWithoutPass(int userId)
        => Issue(directory.Find(userId));

    private Response<UserLoginResponseDto> Issue(DirectoryUser? user)
    {
        // An unknown user yields a Response with null data and one message, not an exception.
        if (user is null)
            return new Response<UserLoginResponseDto>(null, new List<string> { string.Format(Messages.Errors.NotFoundObject, "کاربر") });

        // A missing ExpireMinutes setting reads as 0, so the token expires at the moment it is
        // issued.
        var expiration = DateTime.UtcNow.AddMinutes(configuration.GetValue<int>("Jwt:ExpireMinutes"));
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Issuer = configuration["Jwt:Issuer"],
            Audience = configuration["Jwt:Audience"],
            Expires = expiration,
            Subject = new ClaimsIdentity(new[]
            {
                new Claim(ClaimTypes.Name, user.UserName),
                new Claim(UserIdClaim, user.UserId.ToString()),
                new Claim(EmployeeIdClaim, user.EmployeeId.ToString()),
                new Claim(ContactIdClaim, user.ContactId.ToString())
            }),
            SigningCredentials = new SigningCredentials(SigningKey(configuration), SecurityAlgorithms.HmacSha256)
        });
        // 32 random bytes encode to a 44-character Base64 string. It is returned but not stored
        // here.
        var refreshToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        return new Response<UserLoginResponseDto>(new UserLoginResponseDto(token, expiration, refreshToken));
    }

    /// <summary>
    /// Builds the key from the UTF-8 bytes of Jwt:Key. Any verifier must derive it the same way for
    /// signatures to match.
    /// </summary>
    public static SymmetricSecurityKey SigningKey(IConfiguration configuration)
        => new(Encoding.UTF8.GetBytes(configuration["Jwt:Key"]!));
}
