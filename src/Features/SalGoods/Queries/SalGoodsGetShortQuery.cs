/*
 * Returns the short DTO form of every sales goods record whose accounting year equals the
 * requested one. The handler filters the unit of work's goods set by that year and projects the
 * matches through the injected mapper's configuration.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.SalGoods;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.SalGoods.Queries
{
    /// <summary>
    /// accYear is compared for exact equality, so a year with no goods yields an empty list.
    /// </summary>
    public record SalGoodsGetShortQuery(int accYear) : IRequest<Response<List<SalGoodsGetShortDto>>>
    {

    }

    public class SalGoodsGetShortQueryHandler : BaseRequestHandler<SalGoodsGetShortQuery, Response<List<SalGoodsGetShortDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        public SalGoodsGetShortQueryHandler(IMapper mapper,
            ISadraUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<SalGoodsGetShortDto>>> HandleRequestAsync(SalGoodsGetShortQuery input, CancellationToken cancellationToken)
        {
            // The projection uses the mapper's configuration provider rather than mapping loaded
            // entities. This means the SalGoodsGetShortDto mapping must be one that can be
            // translated into the query.
            var result = await _unitOfWork.SalGoods
                .GetAll
                .Where(x => x.AccYear == input.accYear)
                .ProjectToListAsync<SalGoodsGetShortDto>(_mapper.ConfigurationProvider);

            return new Response<List<SalGoodsGetShortDto>>(result);
        }
    }
}
