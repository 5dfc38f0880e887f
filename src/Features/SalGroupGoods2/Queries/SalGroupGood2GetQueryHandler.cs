/*
 * Returns the rows exposed by the SalGroupGood2 repository's GetAll query as SalGroupGood2GetDto
 * items wrapped in a Response. The shared unit of work supplies the data, and the mapper handed to
 * the base class supplies the mapping configuration. The request carries no input, so nothing is
 * filtered. Errors are not caught here and reach whoever sent the query.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.SalGroupGoods2;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Mappings;
using MediatR;

namespace CrmWebApi.Application.Features.SalGroupGoods2.Queries
{
    public record SalGroupGood2GetQuery : IRequest<Response<List<SalGroupGood2GetDto>>>;

    public class SalGroupGood2GetQueryHandler : BaseRequestHandler<SalGroupGood2GetQuery, Response<List<SalGroupGood2GetDto>>>
    {

        private readonly ISylerioUnitOfWork _unitOfWork;

        public SalGroupGood2GetQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<SalGroupGood2GetDto>>> HandleRequestAsync(SalGroupGood2GetQuery input, CancellationToken cancellationToken)
        {
            // The projection is driven by the AutoMapper configuration provider rather than by
            // mapping entities after they are loaded.
            var result = await _unitOfWork.SalGroupGood2.GetAll.ProjectToListAsync<SalGroupGood2GetDto>(_mapper.ConfigurationProvider);

            return new Response<List<SalGroupGood2GetDto>>(result);
        }

    }
}
