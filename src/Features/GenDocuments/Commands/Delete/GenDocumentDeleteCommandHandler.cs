/*
 * Deletes every GenDocument whose UId equals the command's UID. The matching rows are loaded into
 * a list, each is passed to the unit of work's delete, and then a single Commit saves them. The
 * response carries 1 when anything was deleted and 0 when nothing matched.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Delete
{
    public class GenDocumentDeleteCommandHandler : BaseRequestHandler<GenDocumentDeleteCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;

        public GenDocumentDeleteCommandHandler(IDocumentUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentDeleteCommand input, CancellationToken cancellationToken)
        {
            var documents = await _unitOfWork.GenDocuments.GetAll.Where(r => r.UId == input.UID).ToListAsync();
            // Commit runs only when at least one row matched, so an unknown UID causes no save.
            if (documents != null && documents.Count > 0)
            {
                foreach (var document in documents)
                {
                    _unitOfWork.GenDocuments.Delete(document);
                }
                await _unitOfWork.Commit(cancellationToken);
                // The value is a flag, not a count. Three matching documents still give 1.
                return new Response<int>(1);
            }
            else
                return new Response<int>(0);
        }
    }
}
