/*
 * Fetches a filtered list of treaters from the treater service. TreaterQuery adds an accounting
 * treater-type id and an accounting-year id to the optional filter text inherited from
 * TreaterModel. The handler passes all three values to the service's Gets and returns the
 * resulting list as Data.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Treater;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Features.Treaters.Queries;

public class TreaterQuery : TreaterModel, IRequest<Response<List<TreaterDto>>>
{

    /// <summary>
    /// The accounting year is held in a private field behind get/set methods, not in a public
    /// property. Code must call SetAccYearId before sending the query; otherwise Gets receives 0.
    /// </summary>
    private int accYearId;
    public int GetAccYearId()
    {
        return accYearId;   
    }
    public void SetAccYearId(int value)
    {
         accYearId = value;
    }
    public int TreaterTypeAccountingId { get; set; }
}

public class TreaterModel
{
    public string? FilterStr { get; set; }
}

public class TreaterQueryHandler : BaseRequestHandler<TreaterQuery, Response<List<TreaterDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly ITreaterService iTreaterService;
    public TreaterQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork, ITreaterService treaterService) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        iTreaterService = treaterService;
    }
    protected override async Task<Response<List<TreaterDto>>> HandleRequestAsync(TreaterQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<TreaterDto>>();
        List<TreaterDto> details = iTreaterService.Gets(input.TreaterTypeAccountingId, input.GetAccYearId(), input.FilterStr);
        result.Data = details;
        return result;
    }

}
