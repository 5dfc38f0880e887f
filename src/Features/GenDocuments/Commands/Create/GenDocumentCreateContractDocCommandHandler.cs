/*
 * Turns a sales contract into a stored PDF document. The handler loads the contract through
 * ISaleService and rejects it if it is missing, has a non-positive key or has no uidContract. It
 * then asks the same service for an InvoiceProforma PDF. The bytes go into a GenDocument whose UId
 * is the contract's uid and whose reference fields point at the contract key and the salContract
 * table. That entity is inserted and committed through the document unit of work, and its
 * PkfDocument is returned.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateContractDocCommandHandler : BaseRequestHandler<GenDocumentCreateContractDocCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;
        private readonly ISaleService _contractService;
        private readonly ISqlRunService sqlRunService;
        public GenDocumentCreateContractDocCommandHandler(
             ISqlRunService sqlRunService,
            IDocumentUnitOfWork unitOfWork, ISaleService contractService,
            IMapper mapper)
           : base(mapper)
        {
            this.sqlRunService = sqlRunService;
            _unitOfWork = unitOfWork;
            _contractService = contractService;
        }


        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentCreateContractDocCommand input, CancellationToken cancellationToken)
        {
            var contract = _contractService.GetContractById(input.PkfContract);
            // A null result and a contract whose pkfContract is 0 or below both count as not
            // defined. For example, asking for 15 and getting back a record with key 0 throws
            // here.
            if (contract == null || contract.pkfContract <= 0)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.IsNotDefined, "فاکتور"));
            // The uid is required because it becomes the document's UId, the value that the delete
            // command and the by-UId query match on. If it is absent, nothing is exported.
            if (!contract.uidContract.HasValue) throw new ApplicationException(string.Format(Resources.Messages.Errors.CreateFileAbility, "فاکتور"));

            var file = await _contractService.ExportPdfDocument(input.PkfContract, input.GetPkfEmployee(), input.RootPath, ContractPrintType.InvoiceProforma);

            // FileSize is the byte length of the exported PDF, so 48213 bytes gives FileSize
            // 48213. FkfDocumentReference and DocumentReferenceTableName together tie the row back
            // to the contract.
            GenDocument doc = new()
            {
                UId = contract.uidContract,
                DocumentType = "فاکتور",
                FkfDocumentReference = input.PkfContract,
                Memo = "Auto generated",
                FileSize = file.Length,
                filename = "فاکتور",
                FileExt = "pdf",
                FileScan = file,
                DocumentReferenceTableName = "salContract",
            };
            var entity = _mapper.Map<GenDocument>(doc);
            _unitOfWork.GenDocuments.Insert(entity);
            await _unitOfWork.Commit(cancellationToken);
            // The returned key is read from the mapped entity that was inserted, not from doc.
            return new Response<int>(entity.PkfDocument);
        }
    }
}
