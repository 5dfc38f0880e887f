/*
 * Lists the documents sharing a UId without their file contents. The query filters GenDocuments by
 * UId and projects each row into a GenDocumentGetDto inside the database query. The result is
 * returned in a Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.GenDocuments.Queries
{
    public class GenDocumentWithoutFileScanGetByUIdQueryHandler : BaseRequestHandler<GenDocumentWithoutFileScanGetByUIdQuery, Response<List<GenDocumentGetDto>>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;

        public GenDocumentWithoutFileScanGetByUIdQueryHandler(IMapper mapper, IDocumentUnitOfWork unitOfWork) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<GenDocumentGetDto>>> HandleRequestAsync(GenDocumentWithoutFileScanGetByUIdQuery input, CancellationToken cancellationToken)
        {
            // FileScan is left out of the projection, so the selected columns exclude the stored
            // PDF bytes. FileSize is still copied, so callers can see a file's length without
            // loading it.
            var result = await _unitOfWork.GenDocuments.GetAll.Where(x => x.UId == input.UId).Select(r => new GenDocumentGetDto()
            {
                DocumentReferenceTableName = r.DocumentReferenceTableName,
                DocumentType = r.DocumentType,
                FileExt = r.FileExt,
                filename = r.filename,
                FileSize = r.FileSize,
                FkfDocumentReference = r.FkfDocumentReference,
                Memo = r.Memo,
                PkfDocument = r.PkfDocument,
                UId = r.UId,

            }).ToListAsync();

            // When no row has the UId, the list is empty rather than null.
            return new Response<List<GenDocumentGetDto>>(result);
        }
    }
}
