/*
 * Reads web form configurations in three ways: all at once, by form name and system, or by id. It
 * also updates one, and only the update is stamped, with the caller's user id as editor.
 */
using CrmWebApi.Application.Common.Dtos.GenWebFormConfigs;
using CrmWebApi.Application.Features.GenWebFormConfig.Commands.Update;
using CrmWebApi.Application.Features.GenWebFormConfig.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class GenWebFormConfigController : ApiControllerBase
{
    [HttpPut]
    public async Task<Response<int>> GenWebFormConfigUpdate(GenWebFormConfigUpdateCommand command)
    {
        // The body must include genWebFormFieldConfigUpdateDto, because the editor id is written
        // into it directly. A token without a parsable user id gives 0.
        command.genWebFormFieldConfigUpdateDto.EditedUser = UserId;
        return await Mediator.Send(command);
    }

    [HttpGet]
    public async Task<Response<List<GenWebFormConfigGetDto>>> GenWebFormConfigGetAll() => await Mediator.Send(new GenWebFormConfigGetAllQuery());

    /// <summary>
    /// formName and fkfSystem come from the query string; an omitted fkfSystem binds as 0.
    /// </summary>
    [HttpGet]
    public async Task<Response<GenWebFormConfigGetAllDto>> GenWebFormConfigGetByFormName(string? formName, int fkfSystem)
        => await Mediator.Send(new GenWebFormConfigGetByFormNameQuery(formName, fkfSystem));

    [HttpGet]
    public async Task<Response<GenWebFormConfigGetAllDto>> GenWebFormConfigGetById(int id) => await Mediator.Send(new GenWebFormConfigGetByIdQuery(id));
}
