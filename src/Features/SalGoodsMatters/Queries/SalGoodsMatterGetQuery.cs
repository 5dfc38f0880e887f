/*
 * Lists every goods-matter record in the unit of work's set, with no filter and no input. It
 * projects each record to its DTO through the injected mapper's configuration and wraps the list
 * in a response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.SalGoodsMatters;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.SalGoodsMatters.Queries
{
    /// <summary>
    /// The request carries no fields, so every call returns the whole set.
    /// </summary>
    public record SalGoodsMatterGetQuery : IRequest<Response<List<SalGoodsMatterGetDto>>>
    {

    }

    public class SalGoodsMatterGetQueryHandler : BaseRequestHandler<SalGoodsMatterGetQuery, Response<List<SalGoodsMatterGetDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        public SalGoodsMatterGetQueryHandler(IMapper mapper,
            ISadraUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<SalGoodsMatterGetDto>>> HandleRequestAsync(SalGoodsMatterGetQuery input, CancellationToken cancellationToken)
        {
            // No filter, ordering or paging is applied. The size of the result grows with the
            // table, and row order is whatever the query source yields.
            var result = await _unitOfWork.SalGoodsMatter.GetAll.ProjectToListAsync<SalGoodsMatterGetDto>(_mapper.ConfigurationProvider);

            return new Response<List<SalGoodsMatterGetDto>>(result);
        }
    }
}
