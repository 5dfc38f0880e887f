/*
 * Turns a proforma into an order and an order into a goods request. Each command gets the caller's
 * employee id from the token before the mediator runs, or 0 when that claim is missing.
 */
using CrmWebApi.Application.Features.Orders.Commands.Create;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class OrdersController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> ProformaToOrder([FromBody] ProformaToOrderCommand command)
    {
        command.EmployeeId = EmployeeId;
        return await Mediator.Send(command);
    }

    [HttpPost]
    public async Task<Response<int>> OrderToRequestGood([FromBody] OrderToRequestGoodCommand command)
    {
        command.EmployeeId = EmployeeId;
        return await Mediator.Send(command);
    }
}
