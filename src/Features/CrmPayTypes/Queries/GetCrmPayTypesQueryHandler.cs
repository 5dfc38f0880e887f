/*
 * Reads all pay types without change tracking and returns them newest key first, each one mapped
 * to CrmPayTypeListDto. The mapping runs inside the database query, so only the DTO's columns are
 * selected.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.CrmPayTypes.Queries;

public class GetCrmPayTypesQueryHandler : IRequestHandler<GetCrmPayTypesQuery,
    Response<List<CrmPayTypeListDto>>>
{
    private readonly ISylerioUnitOfWork _context;
    private readonly IMapper _mapper;

    public GetCrmPayTypesQueryHandler(ISylerioUnitOfWork context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<Response<List<CrmPayTypeListDto>>> Handle(GetCrmPayTypesQuery request, CancellationToken cancellationToken)
    {

        // AsNoTracking keeps the context from tracking these rows, because the handler only reads
        // them.
        var query = _context.CrmPayTypes.GetAll.AsQueryable().AsNoTracking();
        var totalCount = await query.CountAsync(cancellationToken);

        // ProjectTo turns the AutoMapper configuration into the SELECT list, so no full entities
        // are loaded. An empty table gives an empty list, not an error.
        var items = await query
            .OrderByDescending(x => x.PkfCrmPayType)
            .ProjectTo<CrmPayTypeListDto>(_mapper.ConfigurationProvider).ToListAsync(cancellationToken);

        return new Response<List<CrmPayTypeListDto>>(items);
    }
}
