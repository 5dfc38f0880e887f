using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

/// <summary>
/// Carries the key of the activity whose latest status detail is wanted.
/// </summary>
public record GetLastStateOfActivityQuery(int pkfActivity) : IRequest<Response<ActivityStatusDetailDto>>;

public class GetLastStateOfActivityQueryHandler : BaseRequestHandler<GetLastStateOfActivityQuery, Response<ActivityStatusDetailDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    /// <summary>
    /// The mapper goes to the base handler. The unit of work is kept for data access.
    /// </summary>
    public GetLastStateOfActivityQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
        : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override Task<Response<ActivityStatusDetailDto>> HandleRequestAsync(GetLastStateOfActivityQuery input, CancellationToken cancellationToken)
        => throw new NotSupportedException("Kartables, activities, dashboards and report grids");
}
