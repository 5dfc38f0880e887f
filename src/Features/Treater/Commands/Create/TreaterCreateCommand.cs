/*
 * Validates a treater creation request field by field and hands it to the treater service to
 * insert. The handler checks Code, Name and Famile for null or empty, then TitleId, CategoryId,
 * AccountTypeId and AccKindTafziliId for zero, in that order. It returns on the first failure with
 * Succeeded false, Data 0 and a message key naming the field. When every check passes, the
 * service's own Response is returned in place of the local one. Exceptions, including any thrown
 * by the service, become a failed response with the exception message.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.Treater.Commands.Create;
public class TreaterCreateCommandHandler : BaseRequestHandler<TreaterCreateCommand, Response<int>>
{

    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ITreaterService iTreaterService;
    public TreaterCreateCommandHandler(ISylerioUnitOfWork unitOfWork, ITreaterService treaterService, IMapper mapper) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        iTreaterService = treaterService;
    }
    protected override async Task<Response<int>> HandleRequestAsync(TreaterCreateCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<int>();

        try
        {
            // The checks run in order and stop at the first failure. A request missing both Code
            // and Name reports only CodeIsRequired, and ErrorList stays null. A null
            // TreaterCreateDto makes this first check throw, and the catch turns that into a
            // failed response.
            if (string.IsNullOrEmpty(input.TreaterCreateDto.Code))
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "CodeIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (string.IsNullOrEmpty(input.TreaterCreateDto.Name))
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "NameIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (string.IsNullOrEmpty(input.TreaterCreateDto.Famile))
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "FamileIsRequired";
                result.ErrorList = null;
                return result;
            }
            // Zero counts as missing for these id fields. A negative id passes these checks and
            // reaches the service.
            if (input.TreaterCreateDto.TitleId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "TitleIdIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (input.TreaterCreateDto.CategoryId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "CategoryIdIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (input.TreaterCreateDto.AccountTypeId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "AccountTypeIdIsRequired";
                result.ErrorList = null;
                return result;
            }
            if (input.TreaterCreateDto.AccKindTafziliId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "AccKindTafziliIdIsRequired";
                result.ErrorList = null;
                return result;
            }

            // The local Response is replaced wholesale by the service's return value, so nothing
            // from the local instance survives on success.
            result = iTreaterService.Insert(input.TreaterCreateDto);

        }
        catch (Exception e)
        {
            result.Succeeded = false;
            result.Data = 0;
            result.Messages = e.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
public class TreaterCreateCommand : IRequest<Response<int>>
{
    /// <summary>
    /// The parameterless constructor is private and TreaterCreateDto has a private setter. Other
    /// code therefore builds a command only through the public constructor, supplying the DTO.
    /// </summary>
    private TreaterCreateCommand()
    {
    }

    public TreaterCreateCommand(TreaterCreateDto treaterCreateDto)
    {
        TreaterCreateDto = treaterCreateDto;
    }
    public TreaterCreateDto TreaterCreateDto { get; private set; }
}
