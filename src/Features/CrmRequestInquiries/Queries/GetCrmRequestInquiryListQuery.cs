/*
 * Returns request inquiries one page at a time, newest first, filtered by whichever optional
 * fields are set, plus an accounting year. The handler builds an untracked query, adds one Where
 * clause per filter that has a value, counts the rows, then sorts, pages and projects to
 * CrmRequestInquiryListDto. The projection runs in the database through ProjectTo.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries
{
    public record GetCrmRequestInquiryListQuery(
        int? Serial,
        DateTime? FromDate,
        DateTime? ToDate,
        int? StatusId,
        int? CreateUserId,
        int PageNumber = 1,
        int PageSize = 20 ) : IRequest<Response<List<CrmRequestInquiryListDto>>>
    {
        /// <summary>
        /// The accounting year is kept out of the positional parameters, so a caller has to call
        /// SetAccYear before sending. If it stays null, no year filter is applied.
        /// </summary>
        private int? accYear;
        public int? GetAccYear() { return accYear; }
        public void SetAccYear(int? value) { accYear = value; }
    }

    public class GetCrmRequestInquiryListQueryHandler : IRequestHandler<GetCrmRequestInquiryListQuery, Response<List<CrmRequestInquiryListDto>>>
    {
        private readonly ISadraUnitOfWork _context;
        private readonly IMapper _mapper;

        public GetCrmRequestInquiryListQueryHandler(
           ISadraUnitOfWork context,
            IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        public async Task<Response<List<CrmRequestInquiryListDto>>> Handle(GetCrmRequestInquiryListQuery request, CancellationToken cancellationToken)
        {
            var query = _context.CrmRequestInquiries.GetAll.AsNoTracking().AsQueryable();

            if (request.GetAccYear().HasValue)
                query = query.Where(x => x.AccYear == request.GetAccYear());
            if (request.Serial.HasValue)
                query = query.Where(x => x.Serial == request.Serial);
            if (request.StatusId.HasValue)
                query = query.Where(x => x.FkfStatus == request.StatusId);
            if (request.CreateUserId.HasValue)
                query = query.Where(x => x.FkfCreateUser == request.CreateUserId);
            if (request.FromDate.HasValue)
                query = query.Where(x => x.CreateDateM >= request.FromDate.Value);
            // ToDate covers its whole day. For example, a ToDate of 10 March 00:00 gives the bound
            // < 11 March 00:00, so a row created at 10 March 23:59 still matches. FromDate is a
            // plain inclusive lower bound.
            if (request.ToDate.HasValue)
                query = query.Where(x => x.CreateDateM < request.ToDate.Value.AddDays(1));

            int totalCount = await query.CountAsync(cancellationToken);

            // The second sort key gives rows with equal CreateDateM a fixed order, so pages
            // neither overlap nor skip rows. The skip is (PageNumber − 1) × PageSize: page 3 with
            // size 20 skips 40 rows and returns rows 41–60.
            var items = await query
                .OrderByDescending(x => x.CreateDateM)
                .ThenByDescending(x => x.PkfCrmRequestInquiry)
                .Skip((request.PageNumber - 1) * request.PageSize)
                .Take(request.PageSize)
                .ProjectTo<CrmRequestInquiryListDto>(_mapper.ConfigurationProvider)
                .ToListAsync(cancellationToken);

            return new Response<List<CrmRequestInquiryListDto>>(items);
        }
    }

    /// <summary>
    /// This is the projection target. Mapping registers a convention-only map, so during ProjectTo
    /// each property is filled by AutoMapper's name matching; DetailsCount becomes a count of the
    /// Details collection.
    /// </summary>
    public record CrmRequestInquiryListDto : IMapFrom<CrmRequestInquiry>
    {
        public int PkfCrmRequestInquiry { get; set; }
        public int AccYear { get; set; }
        public int Serial { get; set; }
        public string CreateDate { get; set; } = string.Empty;
        public int DetailsCount { get; set; }

        public void Mapping(Profile profile) => profile.CreateMap<CrmRequestInquiry, CrmRequestInquiryListDto>();
    }
}
