/*
 * Stores a contract's CarryingBill PDF as a document row. The handler fetches the contract from
 * ISaleService and throws if it is null, has pkfContract of 0 or below, or has no uidContract.
 * Otherwise it exports the PDF with the employee id and root path from the command. The bytes go
 * into a GenDocument keyed by the contract uid and referencing salContract, which is inserted,
 * committed and answered with its PkfDocument. The document-type label differs from the invoice
 * handlers.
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
    public class GenDocumentCreateContractDocPorterageCommandHandler : BaseRequestHandler<GenDocumentCreateContractDocPorterageCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;
        private readonly ISaleService _contractService;
        private readonly ISqlRunService sqlRunService;
        public GenDocumentCreateContractDocPorterageCommandHandler(
             ISqlRunService sqlRunService,
            IDocumentUnitOfWork unitOfWork, ISaleService contractService,
            IMapper mapper)
           : base(mapper)
        {
            this.sqlRunService = sqlRunService;
            _unitOfWork = unitOfWork;
            _contractService = contractService;
        }


        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentCreateContractDocPorterageCommand input, CancellationToken cancellationToken)
        {
            var contract = _contractService.GetContractById(input.PkfContract);
            // A contract returned with key 0 is treated the same as a missing one and throws.
            if (contract == null || contract.pkfContract <= 0)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.IsNotDefined, "فاکتور"));
            // The uid is copied into UId below, so a contract without one cannot produce a
            // document that the by-UId query or the delete command would find.
            if (!contract.uidContract.HasValue) throw new ApplicationException(string.Format(Resources.Messages.Errors.CreateFileAbility, "فاکتور"));

            // The print type selects which PDF the sale service produces. Here it is CarryingBill.
            var file = await _contractService.ExportPdfDocument(input.PkfContract, input.GetPkfEmployee(), input.RootPath, ContractPrintType.CarryingBill);

            // FileSize is taken from the exported byte array, so a 1024-byte PDF is stored with
            // FileSize 1024 alongside the bytes themselves in FileScan.
            GenDocument doc = new()
            {
                UId = contract.uidContract,
                DocumentType = "بارنامه",
                FkfDocumentReference = input.PkfContract,
                Memo = "Auto generated",
                FileSize = file.Length,
                FileExt = "pdf",
                filename = "فاکتور",
                FileScan = file,
                DocumentReferenceTableName = "salContract",
            };
            var entity = _mapper.Map<GenDocument>(doc);
            _unitOfWork.GenDocuments.Insert(entity);
            await _unitOfWork.Commit(cancellationToken);
            // Read after the awaited Commit has completed.
            return new Response<int>(entity.PkfDocument);
        }
    }
}
