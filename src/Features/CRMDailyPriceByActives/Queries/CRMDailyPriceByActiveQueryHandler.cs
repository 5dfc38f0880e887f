using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

namespace CrmWebApi.Application.Features.CRMDailyPriceByActives.Queries;

/// <summary>
/// The latest price list whose validity window (Persian date and time) holds now; no Data when none does.
/// </summary>
public class CRMDailyPriceByActiveQueryHandler : IRequestHandler<CRMDailyPriceByActiveQuery, Response<CurrentCRMDailyPriceQueryDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;

    public CRMDailyPriceByActiveQueryHandler(ISadraUnitOfWork unitOfWork, IDateTimeProvider dateTimeProvider)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
    }

    public async Task<Response<CurrentCRMDailyPriceQueryDto>> Handle(CRMDailyPriceByActiveQuery request, CancellationToken cancellationToken)
    {
        var now = await _dateTimeProvider.GetCurrentDatePersianAsync() + " " + await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");
        var data = await _unitOfWork.CRMDailyPrices.GetAll
            .Where(p => string.Compare(p.ValidityFromDate + " " + p.ValidityFromTime, now) <= 0
                        && string.Compare(p.ValidityToDate + " " + p.ValidityToTime, now) >= 0)
            .OrderByDescending(p => p.PkfCRMDailyPrice)
            .Select(p => new CurrentCRMDailyPriceQueryDto { PkfCRMDailyPrice = p.PkfCRMDailyPrice })
            .FirstOrDefaultAsync(cancellationToken);
        return new Response<CurrentCRMDailyPriceQueryDto>(data);
    }
}
