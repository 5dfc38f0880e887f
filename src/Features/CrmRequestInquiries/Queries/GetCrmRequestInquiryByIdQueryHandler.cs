/*
 * Loads the inquiry with its lines and their goods, untracked, and maps it to the DTO. It then
 * fills the contact and supplier names with two further lookups.
 */
namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries;

/// <summary>
/// The inquiry with its lines and each line's goods; like the by-proforma lookup, a missing one throws.
/// </summary>
public class GetCrmRequestInquiryByIdQueryHandler : IRequestHandler<GetCrmRequestInquiryByIdQuery, Response<CrmRequestInquiryDto>>
{
    private readonly ISadraUnitOfWork _context;
    private readonly IMapper _mapper;

    public GetCrmRequestInquiryByIdQueryHandler(ISadraUnitOfWork context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<Response<CrmRequestInquiryDto>> Handle(GetCrmRequestInquiryByIdQuery request, CancellationToken cancellationToken)
    {
        var entity = await _context.CrmRequestInquiries.GetAll
            .AsNoTracking()
            .Include(x => x.Details)
            .ThenInclude(x => x.Goods)
            .FirstOrDefaultAsync(x => x.PkfCrmRequestInquiry == request.PkfCrmRequestInquiry, cancellationToken);

        if (entity == null)
            throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "درخواست استعلام " + request.PkfCrmRequestInquiry));

        // WithNames runs after mapping because the names live in the contact and treater tables,
        // not on the inquiry. Each name is empty when its row is absent.
        return new Response<CrmRequestInquiryDto>(await _mapper.Map<CrmRequestInquiryDto>(entity).WithNames(_context, cancellationToken));
    }
}
