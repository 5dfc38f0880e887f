/*
 * Updates the check fields of a pay request detail and re-posts its cash record. After the key and
 * editor checks, the handler loads the entity through the unit of work and, separately, a DTO of
 * the same row through the by-id query. The DTO's pay type must be 3 or 20, and its serial,
 * replaced by the request's serial, must pass three cash-service and database checks. The entity
 * is then edited and committed. After that, any existing cash link is cleared by SQL and its
 * record deleted, a new record is inserted from a fresh read of the row, and its two keys are
 * saved in a second commit.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.CrmPayRequests;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;

using System.Threading.Tasks;
using System.Threading;
using System;
using System.Linq;
using CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;
using CrmWebApi.Application.Common.Interfaces.Services.Cashes;
using System.Collections.Generic;
using Newtonsoft.Json;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Commands
{
    public class UpdateCheckDetailCommandHandler : IRequestHandler<UpdateCheckDetailCommand, Response<int>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IWorkflowRuntimeService workflowRuntimeService;
        private readonly ISender mediator;
        private readonly ICashGetPayService cashGetPayService;
        private readonly ISqlRunService sqlRunService;

        public UpdateCheckDetailCommandHandler(ISqlRunService sqlRunService, ICashGetPayService cashGetPayService, ISylerioUnitOfWork context, IMapper mapper, IDateTimeProvider dateTimeProvider, IWorkflowRuntimeService workflowRuntimeService, ISender mediator)
        {
            _unitOfWork = context;
            _mapper = mapper;
            this.dateTimeProvider = dateTimeProvider;
            this.workflowRuntimeService = workflowRuntimeService;
            this.mediator = mediator;
            this.cashGetPayService = cashGetPayService;
            this.sqlRunService = sqlRunService;
        }

        public async Task<Response<int>> Handle(UpdateCheckDetailCommand request, CancellationToken cancellationToken)
        {
            // Both the key and the editor id default to 0, so 0 means the value was not supplied.
            if (request.PkfCrmPayRequestDetail == 0)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.IsRequired, " PkfCrmPayRequestDetail ") });

            if (request.GetFkfContactEditor() == 0)
                return new Response<int>(0, new List<string> { Resources.Messages.Errors.InvalidToken });

            // This loaded entity receives the writes; the DTO from the query below is used for
            // validation and supplies CurrentCrmPayRequest.AccYear.
            var entity = await _unitOfWork.CrmPayRequestDetails.GetAll.FirstOrDefaultAsync(r => r.PkfCrmPayRequestDetail == request.PkfCrmPayRequestDetail);
            
            if (entity == null)
                throw new ApplicationException(string.Format(Resources.Messages.Errors.NotFoundObject, " اطلاعات با شناسه " + request.PkfCrmPayRequestDetail));

            var detailQuery = new GetCrmPayRequestDetailByIdQuery(request.PkfCrmPayRequestDetail);
            var detailRes = await mediator.Send(detailQuery);
            var getById = detailRes.Data;

            // Only pay types 3 and 20 are accepted; any other type gets an InvalidType error
            // naming a check.
            if (getById.FkfCrmPayType != 3 && getById.FkfCrmPayType != 20)
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.InvalidType, " چک ") });
            // When the request omits SerialDate, the stored SerialDate is used, and if that is
            // null too, the stored PayDate; for example, a null request date with a null stored
            // SerialDate falls back to PayDate. The chosen value then goes through ToEngNumber.
            request.SerialDate = dateTimeProvider.ToEngNumber(request.SerialDate ?? (getById.SerialDate==null? getById.PayDate : getById.SerialDate));
            // The request's serial replaces the DTO's so the checks below judge the new serial; an
            // empty serial is copied as is, and a null one is later sent as "0" or an empty
            // string.
            getById.SerialNo = string.IsNullOrEmpty(request.SerialNo) ? request.SerialNo : dateTimeProvider.ToEngNumber(request.SerialNo);
            if (!SerialNoIsDefined(getById))
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.MustBeDefined, " سریال چک ") });

            // This runs before SerialIsInUse, so a serial that fails the state check reports
            // CheckCanceled even if it is also in use.
            if (!ValidateStateCheck(getById))
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.CheckCanceled, " سریال چک " + request.SerialNo + " ") });

            if (SerialIsInUse(getById))
                return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotRegistered, " چک ") });

            // Fields are written only after every check passes; SerialNo keeps its stored value
            // when the request's serial is empty.
            entity.NationalCode_EconomicCode = request.NationalCode_EconomicCode;
            entity.TreasuryDescription = request.TreasuryDescription;
            if (!string.IsNullOrEmpty(request.SerialDate))
            entity.SerialDate = dateTimeProvider.ToEngNumber(request.SerialDate);
            if (!string.IsNullOrEmpty(request.SerialNo))
                entity.SerialNo = dateTimeProvider.ToEngNumber(request.SerialNo);
            entity.ReceiverName = request.ReceiverName;
            entity.EditDate = await dateTimeProvider.GetCurrentDatePersianAsync();
            entity.EditDateM = await dateTimeProvider.GetCurrentDateAsync();
            entity.FkfContactEditor = request.GetFkfContactEditor();

            // The first commit saves the check fields so that the re-read below builds the cash
            // record from the updated row.
            await _unitOfWork.Commit(cancellationToken);


            var query = new GetCrmPayRequestDetailByIdQuery(request.PkfCrmPayRequestDetail);
            var queryRes = await mediator.Send(query);

            // FkfGetPay above 0 means a cash record is already linked. The link is cleared by SQL
            // and that record is deleted before a new one is inserted and linked.
            if(queryRes.Data.FkfGetPay  > 0)
            {
                var resDel = sqlRunService.GetSqlRun(
                    $"update CrmPayRequestDetail set FkfGetPay=null,FkfGetPayDetail=null where pkfCrmPayRequestDetail={request.PkfCrmPayRequestDetail}"
                    , default(CancellationToken)).FirstOrDefault();

                // GetValueOrDefault turns null keys into 0; the employee id comes from the
                // command's private field, set through SetpkfEmployee.
                cashGetPayService.DeleteCashGetPay(queryRes.Data.FkfGetPay.GetValueOrDefault(), 
                    queryRes.Data.FkfGetPayDetail.GetValueOrDefault(),request.GetpkfEmployee());
            }
            // The DTO's PayDate digits are converted before the DTO is passed to InsertCashGetPay;
            // the tracked entity is not changed by this.
            if (!string.IsNullOrEmpty(queryRes.Data.PayDate))
                queryRes.Data.PayDate = dateTimeProvider.ToEngNumber(queryRes.Data.PayDate);
            // InsertCashGetPay returns a pair: Item1 is stored as FkfGetPay and Item2 as
            // FkfGetPayDetail.
            var PkfGetPay_PkfGetPayDetail = cashGetPayService.InsertCashGetPay(queryRes.Data,request.GetpkfEmployee());
            // The row is read again with FirstAsync, which throws if no row matches, and the
            // second commit stores the new cash keys on it.
            var item = await _unitOfWork.CrmPayRequestDetails.GetAll.FirstAsync(r => r.PkfCrmPayRequestDetail == request.PkfCrmPayRequestDetail);
            item.FkfGetPay= PkfGetPay_PkfGetPayDetail.Item1;
            item.FkfGetPayDetail= PkfGetPay_PkfGetPayDetail.Item2;
            await _unitOfWork.Commit(cancellationToken);

            return new Response<int>(entity.PkfCrmPayRequestDetail);
        }
        /// <summary>
        /// True when the cash service accepts the serial for the DTO's bank; a null serial is sent
        /// as "0" and a null bank key as 0.
        /// </summary>
        private bool SerialNoIsDefined(CrmPayRequestDetailDto request)
        {
            return cashGetPayService.validCheckNo(request.FkfBankTreater.GetValueOrDefault(),request.SerialNo ??"0");
        }
        /// <summary>
        /// Asks the cash service whether the check is in a usable state for this bank and serial in
        /// the parent request's accounting year, read from CurrentCrmPayRequest.
        /// </summary>
        private bool ValidateStateCheck(CrmPayRequestDetailDto request)
        {
            return cashGetPayService.getStateCheck(request.FkfBankTreater.GetValueOrDefault(), 
                request.SerialNo ?? "0",request.CurrentCrmPayRequest.AccYear);
        }

        /// <summary>
        /// True when another detail row has the same serial and bank, with this row excluded by
        /// key: the same serial and bank on detail 12 block detail 15 but not detail 12 itself. The
        /// cash service's uniqeCheck, which also receives the current get-pay detail key and the
        /// year, is asked only when no such row exists.
        /// </summary>
        private bool SerialIsInUse(CrmPayRequestDetailDto request)
        {
            var serialNo = request.SerialNo ?? "";
            var fkfBankTreater = request.FkfBankTreater.GetValueOrDefault();
            var pkfCrmPayRequestDetail = request.PkfCrmPayRequestDetail;
            var exists = _unitOfWork.CrmPayRequestDetails.GetAll.Any(r =>
                r.SerialNo == serialNo &&
                r.FkfBankTreater == fkfBankTreater &&
                r.PkfCrmPayRequestDetail != pkfCrmPayRequestDetail);
            if (exists)
                return true;
            else
                return cashGetPayService.uniqeCheck(
                    request.FkfBankTreater.GetValueOrDefault(),
                    request.FkfGetPayDetail.GetValueOrDefault(),
                    request.SerialNo ?? "0", 
                    request.CurrentCrmPayRequest.AccYear);
        }
    }

    /// <summary>
    /// Carries only the check fields; the employee and editor ids are set in code through the Set
    /// methods.
    /// </summary>
    public class UpdateCheckDetailCommand : IRequest<Response<int>>,IBaseRequest
    {
        private int pkfEmployee;
        private int fkfContactEditor;

        public UpdateCheckDetailCommand()
        {
        }
        public int GetpkfEmployee()
        {
             return pkfEmployee;
        }
        public void SetpkfEmployee(int value)
        {
            pkfEmployee = value;
        }
        public int PkfCrmPayRequestDetail { get; set; }

        public string NationalCode_EconomicCode { get; set; }

        public string SerialDate { get; set; }

        public string SerialNo { get; set; }

        public string ReceiverName { get; set; }

        public string TreasuryDescription { get; set; }

        //Others
        public int GetFkfContactEditor()
        {
            return fkfContactEditor;
        }
        public void SetFkfContactEditor(int value)
        {
            fkfContactEditor = value;
        }
    }
}
