/*
 * Defines a parameterless MediatR query and its handler, which reads all contact group types
 * through the unit of work and projects them into DTOs with the mapper passed to the base handler.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContactGroupTypes;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.CRMContactGroupTypes.Queries
{
    /// <summary>
    /// The query carries no filter, so every request asks for the full set.
    /// </summary>
    public record CRMContactGroupTypeGetQuery() : IRequest<Response<List<CRMContactGroupTypeGetDto>>>;
    public class CRMContactGroupTypeGetQueryHandler : BaseRequestHandler<CRMContactGroupTypeGetQuery, Response<List<CRMContactGroupTypeGetDto>>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        public CRMContactGroupTypeGetQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<CRMContactGroupTypeGetDto>>> HandleRequestAsync(CRMContactGroupTypeGetQuery input, CancellationToken cancellationToken)
        {
            // GetAll is projected using the mapper's configuration provider, the same mapper
            // handed to the base constructor.
            var result = await _unitOfWork.CRMContactGroupType.GetAll.ProjectToListAsync<CRMContactGroupTypeGetDto>(_mapper.ConfigurationProvider);
            return new Response<List<CRMContactGroupTypeGetDto>>(result);
        }
    }
}
