/*
 * Wraps an update DTO and the name of the acting user into a request whose handler answers with a
 * Response<int>; both values are set only in the public constructor.
 */
using CrmWebApi.Application.Common.Dtos.CRMContactPropertyValues;

namespace CrmWebApi.Application.Features.CRMContactPropertyValues.Commands.Update;

public class CRMContactPropertyValueUpdateCommand : IRequest<Response<int>>
{
    /// <summary>
    /// Leaves both properties null when used.
    /// </summary>
    private CRMContactPropertyValueUpdateCommand() { }

    public CRMContactPropertyValueUpdateCommand(CRMContactPropertyValueUpdateDto cRMContactPropertyValueUpdateDto, string username)
    {
        CRMContactPropertyValueUpdateDto = cRMContactPropertyValueUpdateDto;
        Username = username;
    }

    public CRMContactPropertyValueUpdateDto CRMContactPropertyValueUpdateDto { get; private set; }
    public string Username { get; private set; }
}
