/*
 * Returns the request inquiry linked to a given proforma id. It loads the inquiry with its details
 * and their goods, maps it to CrmRequestInquiryDto, fills in names with WithNames, and wraps the
 * dto in a Response.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries
{
    public record GetCrmRequestInquiryByProformaIdQuery(int ProformaId) : IRequest<Response<CrmRequestInquiryDto>>;

    public class GetCrmRequestInquiryByProformaIdQueryHandler : IRequestHandler<GetCrmRequestInquiryByProformaIdQuery, Response<CrmRequestInquiryDto>>
    {
        private readonly ISadraUnitOfWork _context;
        private readonly IMapper _mapper;

        public GetCrmRequestInquiryByProformaIdQueryHandler(
            ISadraUnitOfWork context,
            IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        public async Task<Response<CrmRequestInquiryDto>> Handle(GetCrmRequestInquiryByProformaIdQuery request, CancellationToken cancellationToken)
        {
            // The load is read-only, so AsNoTracking is used. Details and their Goods are included
            // so the mapping has them without lazy loads. No order is given, so if several
            // inquiries share the proforma, the one returned is whichever the database yields
            // first.
            var entity = await _context.CrmRequestInquiries.GetAll
                .AsNoTracking()
                .Include(x => x.Details)
                .ThenInclude(x => x.Goods)
                .FirstOrDefaultAsync(x => x.FkfProforma == request.ProformaId, cancellationToken);

            // A missing inquiry throws instead of returning an empty Response.
            if (entity == null)
                throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "پیش فاکتور " + request.ProformaId));

            var dto = _mapper.Map<CrmRequestInquiryDto>(entity);
            // WithNames runs after mapping, against the same unit of work, and is awaited before
            // the Response is built.
            await dto.WithNames(_context, cancellationToken);

            return new Response<CrmRequestInquiryDto>(dto);
        }
    }
}
