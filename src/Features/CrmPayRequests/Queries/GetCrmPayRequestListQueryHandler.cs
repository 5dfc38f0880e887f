/*
 * Builds a query over payment requests, adding each filter only when its value is given. It then
 * reads one page with each request's line count, and shapes the rows in memory with status labels
 * and user names.
 */
namespace CrmWebApi.Application.Features.CrmPayRequests.Queries;

/// <summary>
/// The payment requests of the year, newest first, filtered by serial, creation date range (both days
/// included) and creator, one page at a time.
/// </summary>
public class GetCrmPayRequestListQueryHandler(ISadraUnitOfWork unitOfWork, UserDirectory.UserDirectory users)
    : IRequestHandler<GetCrmPayRequestListQuery, Response<List<CrmPayRequestListDto>>>
{
    public async Task<Response<List<CrmPayRequestListDto>>> Handle(GetCrmPayRequestListQuery request, CancellationToken cancellationToken)
    {
        var query = unitOfWork.CrmPayRequests.GetAll.AsNoTracking();
        // When GetAccYear gives null, rows from every year stay in.
        if (request.GetAccYear() != null)
            query = query.Where(r => r.AccYear == request.GetAccYear());
        if (request.Serial != null)
            query = query.Where(r => r.Serial == request.Serial);
        if (request.FromDate != null)
            query = query.Where(r => r.CreateDateM >= request.FromDate.Value.Date);
        // FromDate is cut to midnight, and the upper bound is the midnight after ToDate's day,
        // exclusive. So a ToDate of 17:40 still keeps a row created at 23:59 that day.
        if (request.ToDate != null)
            query = query.Where(r => r.CreateDateM < request.ToDate.Value.Date.AddDays(1));
        if (request.CreateUserId != null)
            query = query.Where(r => r.CreateUserId == request.CreateUserId);

        // PageNumber starts at 1, so page 3 of size 20 skips 40 rows. The line count runs as a
        // subquery in the same SQL.
        var rows = await query.OrderByDescending(r => r.PkfCrmPayRequest)
            .Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize)
            .Select(r => new
            {
                Request = r,
                DetailsCount = unitOfWork.CrmPayRequestDetails.GetAll.Count(d => d.FkfCrmPayRequest == r.PkfCrmPayRequest)
            }).ToListAsync(cancellationToken);

        // FkfStatus values 1, 2 and 3 get fixed labels and any other value gets a default one. A
        // creator missing from the user directory gets an empty name.
        return new Response<List<CrmPayRequestListDto>>(rows.Select(row => new CrmPayRequestListDto
        {
            PkfCrmPayRequest = row.Request.PkfCrmPayRequest,
            AccYear = row.Request.AccYear,
            Serial = row.Request.Serial,
            CreateDate = row.Request.CreateDate ?? "",
            StatusName = row.Request.FkfStatus switch { 1 => "جاری(پیش نویس)", 2 => "قطعی شده", 3 => "باطل شده", _ => "نامشخص" },
            CreateUserName = users.Find(row.Request.CreateUserId)?.UserName ?? "",
            DetailsCount = row.DetailsCount
        }).ToList());
    }
}
