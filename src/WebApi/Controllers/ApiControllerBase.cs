using CrmWebApi.Infrastructure.Services.Users;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

/// <summary>
/// What every feature controller shares: the mediator, the signed-in user's ids from the token's claims,
/// and the accounting year from the request header AccYear.
/// </summary>
[ApiController]
[Authorize]
[Route("api/[controller]/[action]")]
public abstract class ApiControllerBase : ControllerBase
{
    private ISender? _mediator;

    protected ISender Mediator => _mediator ??= HttpContext.RequestServices.GetRequiredService<ISender>();

    protected int UserId => Claim(UserLoginService.UserIdClaim);

    protected int EmployeeId => Claim(UserLoginService.EmployeeIdClaim);

    protected int ContactId => Claim(UserLoginService.ContactIdClaim);

    protected int AccYear => int.TryParse(Request.Headers["AccYear"], out var year) ? year : 0;

    private int Claim(string type) => int.TryParse(User.FindFirst(type)?.Value, out var value) ? value : 0;
}
