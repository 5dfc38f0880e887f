/*
 * Adds a bank account record for a treater. The handler passes the command, which carries the bank
 * id, treater id, IBAN, card number and account number, straight to the treater service. It wraps
 * the returned account-number id in a Response. Nothing is validated or caught here.
 */
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.GenTreaters;

namespace CrmWebApi.Application.Features.TreaterAccountNumbers.Commands.Create;
public class CreateTreaterAccountNumberCommandHandler : BaseRequestHandler<CreateTreaterAccountNumberCommandDto, Response<int>>
{
    private readonly ITreaterService treaterService;

    public CreateTreaterAccountNumberCommandHandler(ITreaterService treaterService, IMapper mapper) : base(mapper)
    {
        this.treaterService = treaterService;
    }

    protected override async Task<Response<int>> HandleRequestAsync(CreateTreaterAccountNumberCommandDto input, CancellationToken cancellationToken)
    {
       var accountNumberId= treaterService.AddTreaterAccountNumber(input);
        return new Response<int>(accountNumberId);
    }
}

/// <summary>
/// The request type also serves as the data object given to the service, so these properties are
/// exactly what AddTreaterAccountNumber receives.
/// </summary>
public class CreateTreaterAccountNumberCommandDto : IRequest<Response<int>>
{
    //id
    public int PkfBank { get; set; }   
    //id
    public int PkfTreater { get; set; }
    //string
    public string IBAN { get; set; }
    //String
    public string CardNo { get; set; }
    //string
    public string AccountNO { get; set; }


}
