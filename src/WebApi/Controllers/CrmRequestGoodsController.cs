/*
 * Goods requests created and edited from the request body. Creation is stamped with the accounting
 * year, the employee id and the creator contact id; edits are stamped only with the editor contact
 * id. Cancel and add forward their commands unchanged.
 */
using CrmWebApi.Application.CRMRequestGoods.Commands.AddCRMRequestGood;
using CrmWebApi.Application.Features.CrmRequestGoods.Commands;
using CrmWebApi.Application.Features.CrmRequestGoods.Commands.Create;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

/// <summary>
/// Goods requests; also serves src/CRMRequestGoods, whose controller name would differ from this one only in case.
/// </summary>
public class CrmRequestGoodsController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CreateCrmRequestGood([FromBody] CreateCrmRequestGoodCommand command)
    {
        command.SetAccYear(AccYear);
        command.SetFkfEmployee(EmployeeId);
        command.SetFkfContactCreator(ContactId);
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCrmRequestGood([FromBody] UpdateCrmRequestGoodCommand command)
    {
        command.SetFkfContactEditor(ContactId);
        return await Mediator.Send(command);
    }

    /// <summary>
    /// Returns the handler's int directly instead of a Response wrapper, so the client gets a bare
    /// number. AddCRMRequestGoods does the same.
    /// </summary>
    [HttpPut]
    public async Task<int> CancelCrmRequestGood([FromBody] CancelCrmRequestGoodCommand command)
        => await Mediator.Send(command);

    [HttpPost]
    public async Task<int> AddCRMRequestGoods([FromBody] AddCRMRequestGoodsCommand command)
        => await Mediator.Send(command);
}
