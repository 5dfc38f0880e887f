/*
 * Contact relations, relation types and jobs. The creates take their commands from the body; only
 * the relation create and update are stamped, with the caller's user id as creator or editor
 * respectively. The reads cover all relations, one relation by its id, a contact's relations, and
 * a variant for SMS. The reads by id take plain integers from the query string and build the query
 * themselves.
 */
using CrmWebApi.Application.Features.CRMContactRelations.Commands;
using CrmWebApi.Application.Features.CRMContactRelations.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMContactRelationsController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CRMContactRelationTypeCreate(CRMContactRelationTypeCreateCommand command)
        => await Mediator.Send(command);

    [HttpPost]
    public async Task<Response<int>> CRMContactJobCreate(CRMContactJobCreateCommand command)
        => await Mediator.Send(command);

    [HttpPost]
    public async Task<Response<int>> CRMContactRelationCreate(CRMContactRelationCreateCommand command)
    {
        // Only this create records a creator; the type and job creates are sent without any user
        // id.
        command.SetCreatedUserId(UserId);
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> CRMContactRelationUpdate(CRMContactRelationUpdateCommand command)
    {
        command.SetEditUserId(UserId);
        return await Mediator.Send(command);
    }

    [HttpDelete]
    public async Task<Response<int>> CRMContactRelationDelete(CRMContactRelationDeleteCommand command)
        => await Mediator.Send(command);

    [HttpGet]
    public async Task<Response<List<GetCRMContactRelationQueryDto>>> Get()
        => await Mediator.Send(new GetQuery());

    /// <summary>
    /// For example, GET api/CRMContactRelations/GetById?pkfCRMContactRelation=4 sends
    /// GetByIdQuery(4). If the parameter is left out, the query carries 0.
    /// </summary>
    [HttpGet]
    public async Task<Response<GetCRMContactRelationByIdQueryDto>> GetById(int pkfCRMContactRelation)
        => await Mediator.Send(new GetByIdQuery(pkfCRMContactRelation));

    [HttpGet]
    public async Task<Response<List<GetCRMContactRelationByIdQueryDto>>> GetByContactId(int pkfCRMContact)
        => await Mediator.Send(new GetByContactIdQuery(pkfCRMContact));

    [HttpGet]
    public async Task<Response<List<GetCRMContactRelationByIdForSmsQueryDto>>> GetByContactIdForSms([FromQuery] GetByContactIdForSmsQuery query)
        => await Mediator.Send(query);
}
