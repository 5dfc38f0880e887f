/*
 * MediatR request carrying an AccYearId, plus its handler. The handler passes that id to
 * IAccountingService.GetMoeins and returns the resulting list as the Data of a new Response.
 */
using CleanArchitecture.Application.Features;
using MediatR;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using CrmWebApi.Application.Common.Dtos.Accountings;
using CrmWebApi.Application.Common.Interfaces.Services.Accounting;
using System.Text.Json.Serialization;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;

namespace CrmWebApi.Application.Features.Accountings.Queries;
public record MoeinQuery : IRequest<Response<List<MoeinDto>>>
{
    public int AccYearId { get; set; }
}
public class GetMoeinQueryHandler : BaseRequestHandler<MoeinQuery, Response<List<MoeinDto>>>
{

    private readonly IAccountingService iAccountingService;
    /// <summary>
    /// The mapper only goes to the base handler, and the accounting service is kept for
    /// HandleRequestAsync.
    /// </summary>
    public GetMoeinQueryHandler(IMapper mapper, IAccountingService accountingService) : base(mapper)
    {
        iAccountingService = accountingService;

    }

    protected override async Task<Response<List<MoeinDto>>> HandleRequestAsync(MoeinQuery input, CancellationToken cancellationToken)
    {
        // A fresh Response where only Data is set. Any other members keep their default values.
        var result = new Response<List<MoeinDto>>();
        // AccYearId is passed through without any check, so a zero or unknown year reaches the
        // service as it is.
        var details = iAccountingService.GetMoeins(input.AccYearId);
        result.Data = details;
        return result;
    }
}
