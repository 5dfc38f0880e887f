/*
 * Answers a parameterless MediatR query by turning the SalGroupGood1 rows exposed by the unit of
 * work's GetAll query into a list of SalGroupGood1GetDto inside a Response. The mapper passed to
 * the base handler supplies the configuration that shapes each DTO. No filter, paging or try/catch
 * is applied here, so any exception raised while reading propagates out of HandleRequestAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.SalGroupGoods1;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.SalGroupGoods1.Queries
{
    public record SalGroupGood1GetQuery : IRequest<Response<List<SalGroupGood1GetDto>>>;

    public class SalGroupGood1GetQueryHandler : BaseRequestHandler<SalGroupGood1GetQuery, Response<List<SalGroupGood1GetDto>>>
    {

        private readonly ISylerioUnitOfWork _unitOfWork;

        public SalGroupGood1GetQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<SalGroupGood1GetDto>>> HandleRequestAsync(SalGroupGood1GetQuery input, CancellationToken cancellationToken)
        {
            // The mapper's configuration provider, not a Map call on already loaded entities,
            // decides which values fill each DTO.
            var result = await _unitOfWork.SalGroupGood1.GetAll.ProjectToListAsync<SalGroupGood1GetDto>(_mapper.ConfigurationProvider);

            return new Response<List<SalGroupGood1GetDto>>(result);
        }

    }
}
