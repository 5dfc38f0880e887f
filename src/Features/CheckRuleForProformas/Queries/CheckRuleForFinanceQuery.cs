/*
 * Checks whether a contract was paid in full and on time, using the allocation result that
 * ContractWithTashimGetByIdQuery returns through the mediator. That result supplies the payoff
 * date and the remaining unallocated amount. Unless only the remainder is requested, one due date
 * is taken from the contract and compared with that payoff date. A positive remainder always adds
 * an incomplete-payment message. The remainder is copied into the result whether or not the rules
 * pass, and Succeeded is true only when no message was added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Application.Features.Tashims.Queries;
using CrmWebApi.Domain;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    public class CheckRuleForFinanceQuery : IRequest<Response<CheckRuleForFinanceQueryDto>>
    {
        public int PkfContract { get; set; }
        /// <summary>
        /// When true, the due-date checks are skipped and only the remaining-amount rule is
        /// applied.
        /// </summary>
        public bool OnlyRemain { get; set; } = false;
    }
    public class CheckRuleForFinanceQueryHandler : BaseRequestHandler<CheckRuleForFinanceQuery, Response<CheckRuleForFinanceQueryDto>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        private readonly ISender _mediator;
        private readonly ISaleService contractService;
        private readonly ISqlRunService _sqlRunService;
        private readonly IDateTimeProvider dateTimeProvider;

        public CheckRuleForFinanceQueryHandler(IMapper mapper,
                                            ISadraUnitOfWork unitOfWork, ISaleService contractService, ISqlRunService sqlRunService,
                                             ISender mediator, IDateTimeProvider dateTimeProvider) : base(mapper)
        {
            this._unitOfWork = unitOfWork;
            this._mediator = mediator;
            this.contractService = contractService;
            this.dateTimeProvider = dateTimeProvider;
            _sqlRunService = sqlRunService;
        }
        protected override async Task<Response<CheckRuleForFinanceQueryDto>> HandleRequestAsync(CheckRuleForFinanceQuery input, CancellationToken cancellationToken)
        {
            // A zero contract key is rejected before any lookup; a contract the sale service
            // cannot find is reported as not defined.
            if (input == null || input.PkfContract == 0)
                return new Response<CheckRuleForFinanceQueryDto>(null, new List<string>() { String.Format(Messages.Errors.IsRequired, "شناسه فاکتور") });
            SalContractDto contract = contractService.GetContractById(input.PkfContract);
            if (contract == null)
                return new Response<CheckRuleForFinanceQueryDto>(null, new List<string>() { String.Format(Messages.Errors.IsNotDefined, "فاکتور با این شناسه") });


            string currentDate = await dateTimeProvider.GetCurrentDatePersianAsync();
            Response<CheckRuleForFinanceQueryDto> result = new Response<CheckRuleForFinanceQueryDto>();
            bool isValid = true;
            List<string> InvalidText = new List<string>();
            // The allocation result sent here provides payoffDate and mandehTashim, which are the
            // only values the rules below read from it.
            var tashimQuery =new ContractWithTashimGetByIdQuery(input.PkfContract);
            var tashimRes = await _mediator.Send(tashimQuery);

            var fkfStore = contract.FkfStore;
            var usance = contract.usance;
            var weight = contract.weightDate;
            // استثنا اگر تسویه باشد
            if(!input.OnlyRemain)
            {
                // The due date is chosen in priority order: the contract's payoff date if it is
                // not blank, else its weight date, else the contract date plus usance. Only the
                // first branch that applies runs.
                if (contract.payoffDate!=null && !string.IsNullOrEmpty(contract.payoffDate.Trim()))
                {
                    // Dates are compared as strings, so the order is lexical. With contract date
                    // "1402/05/10" and allocation payoff date "1402/05/15", Compare returns a
                    // negative value and the late-payment message is added. Equal strings add
                    // nothing.
                    if (string.Compare(contract.payoffDate, tashimRes.Data.payoffDate) < 0)
                        InvalidText.Add($"پرداخت با تاخیر انجام شده است");
                }
                else if (!string.IsNullOrEmpty(contract.weightDate))
                {
                    if (string.Compare(contract.weightDate, tashimRes.Data.payoffDate) < 0)
                        InvalidText.Add($"تاریخ تسویه بزرگتر از تاریخ سر رسید است");
                }
                else if (contract.usance >= 0)
                {
                    if (string.IsNullOrEmpty(contract.contractDate))
                        InvalidText.Add($"پرداخت با تاخیر انجام شده است");
                    else
                    {
                        // The Persian contract date is converted to a Gregorian date, usance days
                        // are added and the result is converted back, so month lengths are handled
                        // by the calendar conversion. For example, a usance of 30 moves the date
                        // forward 30 calendar days.
                        DateTime miladiPayOffDate=dateTimeProvider.ToMiladiDate(contract.contractDate).AddDays(contract.usance);
                        string persianPayOffDate = dateTimeProvider.ToPersianDate(miladiPayOffDate);
                        if (string.Compare(persianPayOffDate, tashimRes.Data.payoffDate) < 0)
                            InvalidText.Add($"پرداخت با تاخیر انجام شده است");
                    }
                }
            }
            // Any remainder above zero marks the payment as incomplete. This check also runs when
            // OnlyRemain is set.
            if (tashimRes.Data.mandehTashim>0)
            {
                InvalidText.Add($"مبلغ پرداختی ناقص است");
            }
            isValid = InvalidText.Count == 0;
            result.Data = new()
            {
                AllRuleValidate = isValid,
                InvalidText = InvalidText,
            };
            // The remainder is returned even when the rules pass or fail, so the caller can show
            // the outstanding amount.
            result.Data.mandehTashim = (long)tashimRes.Data.mandehTashim;
            result.Succeeded = isValid;
            return result;
        }
    }
    public class CheckRuleForFinanceQueryDto
    {
        public long mandehTashim { get; set; }
        public bool AllRuleValidate { get; set; }
        public List<string> InvalidText { get; set; }
    }
}
