/*
 * Stores a proforma's PDF as a document row. The handler awaits IProformaService.GetById and
 * throws if the result is null, has a non-positive key or has no uidPerforma. It then awaits the
 * proforma PDF export. The bytes go into a GenDocument whose UId is the proforma uid and whose
 * reference points at salProforma. That entity is inserted and committed, and its PkfDocument is
 * returned.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateProformaDocCommandHandler : BaseRequestHandler<GenDocumentCreateProformaDocCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;
        private readonly IProformaService _proformaService;
        public GenDocumentCreateProformaDocCommandHandler(
            IDocumentUnitOfWork unitOfWork, IProformaService proformaService,
            IMapper mapper)
           : base(mapper)
        {
            _unitOfWork = unitOfWork;
            _proformaService = proformaService;
        }


        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentCreateProformaDocCommand input, CancellationToken cancellationToken)
        {
            var proforma = await _proformaService.GetById(input.PkfProforma);
            // For example, a proforma returned with pkfProforma 0 throws here just as a null one
            // does.
            if (proforma == null || proforma.pkfProforma <= 0)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.IsNotDefined, "پیش فاکتور"));
            // Without uidPerforma the document would have no UId for the by-UId query or the
            // delete command to match, so the handler stops before exporting.
            if (!proforma.uidPerforma.HasValue) throw new ApplicationException(string.Format(Resources.Messages.Errors.CreateFileAbility, "پیش فاکتور"));

            var file = await _proformaService.ExportPdfDocument(input.PkfProforma, input.GetPkfEmployee(), input.rootPath);

            // FileSize mirrors the exported array length, and DocumentReferenceTableName together
            // with FkfDocumentReference identify the source proforma row.
            GenDocument doc = new()
            {
                UId = proforma.uidPerforma,
                DocumentType = "پیش فاکتور",
                FkfDocumentReference = input.PkfProforma,
                Memo = "Auto generated",
                FileSize = file.Length,
                FileExt = "pdf",
                FileScan = file,
                filename = "پیش فاکتور",
                DocumentReferenceTableName = "salProforma",
            };
            var entity = _mapper.Map<GenDocument>(doc);
            _unitOfWork.GenDocuments.Insert(entity);
            await _unitOfWork.Commit(cancellationToken);
            return new Response<int>(entity.PkfDocument);
        }
    }
}
