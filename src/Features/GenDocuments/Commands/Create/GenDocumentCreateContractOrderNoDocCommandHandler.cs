/*
 * Stores a contract's InvoiceWithoutCommodity PDF as a document row. The contract is loaded
 * through ISaleService and rejected if it is null, has a key of 0 or below, or lacks uidContract.
 * The PDF bytes from ExportPdfDocument are wrapped in a GenDocument that shares the contract's uid
 * and points back at salContract by key. The entity is inserted and committed through the document
 * unit of work, and the new PkfDocument is returned.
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
    public class GenDocumentCreateContractOrderNoDocCommandHandler : BaseRequestHandler<GenDocumentCreateContractOrderNoDocCommand, Response<int>>
    {
        private readonly IDocumentUnitOfWork _unitOfWork;
        private readonly ISaleService _contractService;
        private readonly ISqlRunService sqlRunService;
        public GenDocumentCreateContractOrderNoDocCommandHandler(
             ISqlRunService sqlRunService,
            IDocumentUnitOfWork unitOfWork, ISaleService contractService,
            IMapper mapper)
           : base(mapper)
        {
            this.sqlRunService = sqlRunService;
            _unitOfWork = unitOfWork;
            _contractService = contractService;
        }


        protected override async Task<Response<int>> HandleRequestAsync(GenDocumentCreateContractOrderNoDocCommand input, CancellationToken cancellationToken)
        {
            var contract = _contractService.GetContractById(input.PkfContract);
            // Returns through the exception when the key is 0 or below, even if an object came
            // back.
            if (contract == null || contract.pkfContract <= 0)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.IsNotDefined, "فاکتور"));
            // Checked before the export so that no PDF is generated for a contract whose uid could
            // not be stored in UId.
            if (!contract.uidContract.HasValue) throw new ApplicationException(string.Format(Resources.Messages.Errors.CreateFileAbility, "فاکتور"));
           
            // The fourth argument chooses the print layout. This is the only handler in the set
            // that passes InvoiceWithoutCommodity.
            var file = await _contractService.ExportPdfDocument(input.PkfContract, input.GetPkfEmployee(), input.RootPath, ContractPrintType.InvoiceWithoutCommodity);

            // Several contract documents of different types can share one UId, because each
            // handler copies the same uidContract. Deleting by that uid removes all of them
            // together.
            GenDocument doc = new()
            {
                UId = contract.uidContract,
                DocumentType = "حواله فاکتور",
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
