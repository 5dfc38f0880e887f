/*
 * Serves a parameterless MediatR query by projecting the SalPorterages repository's GetAll query
 * into the shared PublicReturnDto type and returning the list in a Response. The AutoMapper
 * configuration must therefore hold a mapping from the porterage entity to PublicReturnDto for the
 * projection to work. Nothing is filtered, and exceptions are not caught, so they propagate out of
 * HandleRequestAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.SalPorterages.Queries
{
    public record SalPorterageGetQuery : IRequest<Response<List<PublicReturnDto>>>;



    public class SalPorterageGetQueryHandler : BaseRequestHandler<SalPorterageGetQuery, Response<List<PublicReturnDto>>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;

        public SalPorterageGetQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(SalPorterageGetQuery input,
            CancellationToken cancellationToken)
        {
            // The mapper's configuration provider drives the projection, so the PublicReturnDto
            // values come from configured mappings.
            var result = await _unitOfWork.SalPorterages.GetAll.ProjectToListAsync<PublicReturnDto>(_mapper.ConfigurationProvider);

            return new Response<List<PublicReturnDto>>(result);

        }
    }
}
