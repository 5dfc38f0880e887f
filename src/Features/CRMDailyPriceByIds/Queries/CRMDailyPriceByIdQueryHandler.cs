using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// One price list with its lines and their goods, store and project codes and names, as the
/// price-list repository reads it.
/// </summary>
public class CRMDailyPriceByIdQueryHandler(ICrmDailyPriceDapperRepository repository, IMapper mapper)
    : BaseRequestHandler<CRMDailyPriceByIdQuery, Response<CRMDailyPriceByIdQueryDto>>(mapper)
{
    protected override Task<Response<CRMDailyPriceByIdQueryDto>> HandleRequestAsync(CRMDailyPriceByIdQuery input, CancellationToken cancellationToken)
        => GetById(repository, input.PkfCRMDailyPrice);

    internal static async Task<Response<CRMDailyPriceByIdQueryDto>> GetById(ICrmDailyPriceDapperRepository repository, int pkfCRMDailyPrice)
        => await repository.GetCRMDailyPriceByIdAsync(pkfCRMDailyPrice) is { } dailyPrice
            ? new Response<CRMDailyPriceByIdQueryDto>(dailyPrice)
            : new Response<CRMDailyPriceByIdQueryDto>(null!, [string.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه")]);
}

/// <summary>
/// The same read as CRMDailyPriceByIdQuery.
/// </summary>
public class CRMDailyPriceByIdLightQueryHandler(ICrmDailyPriceDapperRepository repository, IMapper mapper)
    : BaseRequestHandler<CRMDailyPriceByIdLightQuery, Response<CRMDailyPriceByIdQueryDto>>(mapper)
{
    protected override Task<Response<CRMDailyPriceByIdQueryDto>> HandleRequestAsync(CRMDailyPriceByIdLightQuery input, CancellationToken cancellationToken)
        => CRMDailyPriceByIdQueryHandler.GetById(repository, input.PkfCRMDailyPrice);
}
