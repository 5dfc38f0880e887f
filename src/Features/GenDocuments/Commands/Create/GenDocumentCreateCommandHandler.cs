/*
 * Handles GenDocumentCreateCommand in three steps. It maps the carried DTO to a GenDocument entity
 * with the mapper given to the base class, queues the entity through the document unit of work's
 * GenDocuments insert, and then commits. The PkfDocument of that same entity instance is returned
 * as the result.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateCommandHandler : BaseRequestHandler<GenDocumentCreateCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;

        public GenDocumentCreateCommandHandler(IDocumentUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentCreateCommand input, CancellationToken cancellationToken)
        {
            var entity = _mapper.Map<GenDocument>(input.GenDocumentCreateDto);

            _unitOfWork.GenDocuments.Insert(entity);
            // Insert and Commit are separate calls, and the key is read only after the commit has
            // completed.
            await _unitOfWork.Commit(cancellationToken);
            return new Response<int>(entity.PkfDocument);
        }
    }
}
