/*
 * Finds the daily price list in force now. It keeps the lists whose full validity window holds the
 * current date and time, and returns the one with the highest key.
 */
namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// The price list whose validity window (all four values set) holds the current date and time, the
/// newest of them.
/// </summary>
public class CurrentCRMDailyPriceQueryHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider)
    : BaseRequestHandler<CurrentCRMDailyPriceQuery, Response<CurrentCRMDailyPriceQueryDto>>(mapper)
{
    protected override async Task<Response<CurrentCRMDailyPriceQueryDto>> HandleRequestAsync(CurrentCRMDailyPriceQuery input, CancellationToken cancellationToken)
    {
        // This is the Persian date, a space and the 24-hour time. That is the same shape each
        // stored from-and-to pair is joined into, so both sides compare as text.
        var now = await dateTimeProvider.GetCurrentDatePersianAsync() + " " + await dateTimeProvider.GetCurrentTimeAsync("HH:mm");
        // Both bounds are inclusive. Text comparison orders them correctly only while every date
        // and time keeps one fixed width.
        var current = await unitOfWork.CRMDailyPrices.GetAll.AsNoTracking()
            .Where(x => !string.IsNullOrWhiteSpace(x.ValidityFromDate) && !string.IsNullOrWhiteSpace(x.ValidityFromTime)
                && !string.IsNullOrWhiteSpace(x.ValidityToDate) && !string.IsNullOrWhiteSpace(x.ValidityToTime)
                && (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(now) <= 0
                && now.CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0)
            .OrderByDescending(x => x.PkfCRMDailyPrice)
            .ProjectTo<CurrentCRMDailyPriceQueryDto>(_mapper.ConfigurationProvider)
            .FirstOrDefaultAsync(cancellationToken);
        return new Response<CurrentCRMDailyPriceQueryDto>(current!);
    }
}
