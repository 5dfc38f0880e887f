/*
 * Lists SalGroupGood3 data for a parameterless MediatR query by projecting the GetAll query of the
 * unit of work's SalGroupGood3 repository into SalGroupGood3GetDto items. The result is wrapped in
 * a Response without setting any status fields. Because there is no try/catch, a failure while
 * reading propagates to the caller instead of becoming a failed Response.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.SalGroupGoods3;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.SalGroupGoods3.Queries
{
    public record SalGroupGood3GetQuery : IRequest<Response<List<SalGroupGood3GetDto>>>;
    public class SalGroupGood3GetQueryHandler : BaseRequestHandler<SalGroupGood3GetQuery, Response<List<SalGroupGood3GetDto>>>
    {

        private readonly ISylerioUnitOfWork _unitOfWork;

        public SalGroupGood3GetQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<SalGroupGood3GetDto>>> HandleRequestAsync(SalGroupGood3GetQuery input, CancellationToken cancellationToken)
        {
            // The DTO shape comes from the mapper's configuration provider passed to the
            // projection, not from a later Map call.
            var result = await _unitOfWork.SalGroupGood3.GetAll.ProjectToListAsync<SalGroupGood3GetDto>(_mapper.ConfigurationProvider);

            return new Response<List<SalGroupGood3GetDto>>(result);
        }

    }
}
