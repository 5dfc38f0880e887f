/*
 * Builds an Excel stream listing the sessions of one campaign. The command handler rejects
 * non-positive campaign ids, then sends a separate query through the mediator to get the
 * campaign's sessions and passes its errors straight back if it fails. It turns each session into
 * a row of strings under a fixed header row and sends the resulting table as an
 * ExcelWriterCommand, whose handler hands the array to IExcelService and wraps the returned
 * MemoryStream in a Response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Excel;
using CrmWebApi.Application.Features.CRMCamaignTreater.Queries;
using FluentValidation;
using MediatR;
using Resources;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.ExportExcel;

public class CreateExcelFileFromCRMDailyPriceDetailCommand : IRequest<Response<MemoryStream>>
{
    public int FkfCampaign { get; set; }
}
public class CreateExcelFileFromCRMDailyPriceDetailCommandHandler : BaseRequestHandler<CreateExcelFileFromCRMDailyPriceDetailCommand, Response<MemoryStream>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly ISender _mediator;

    public CreateExcelFileFromCRMDailyPriceDetailCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider, ISender mediator) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
        _mediator = mediator;
    }

    protected override async Task<Response<MemoryStream>> HandleRequestAsync(CreateExcelFileFromCRMDailyPriceDetailCommand input, CancellationToken cancellationToken)
    {
        // Zero or negative ids end here with a response holding null data and a not-found message,
        // without reading any sessions.
        if (!(input.FkfCampaign > 0)) return new Response<MemoryStream>(null, new List<string> { string.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });

        var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
        var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");

        // Sessions come from another request sent through the mediator, so how they are selected
        // for the campaign is up to that request's handler.
        Response<List<CampaignSessionGetByIdItemExcelDto>> sessions = await _mediator.Send(new CRMCampaignSessionGetByCampaignIdQuery { PkfCRMCampaign = input.FkfCampaign });
        // A failed sub-query is not turned into a stream; its error list is returned unchanged.
        if (!sessions.Succeeded) return new Response<MemoryStream>(null, sessions.ErrorList);

        var dataForExcel = new List<string[]>();
        // The header row is always added first, so a campaign with no sessions still yields a
        // sheet holding just this row.
        dataForExcel.Add(new string[] { "شناسه_جلسه_کمپین", "نام_شرکت", "شمار_تلفن", "آدررس", "ایمیل", "سرویس درخواستی", "درجه_اهمیت", "آدرس اینترنتی", "توضیحات", "تاریخ ایجاد" });

        if (sessions.Data != null && sessions.Data.Count > 0)
        {
            // Each row must keep the same column order as the header; null text fields become
            // empty strings so every cell holds a string.
            var rows = sessions.Data.Select(r => new string[]
            {
                r.PkfCampaignSession.ToString() ?? "",
                r.CompanyName??"",
                r.PhoneNumber??"",
                r.Address??"",
                r.Email??"",
                r.RequestedService??"",
                r.ImportanceDegree.ToString()??"",
                r.WebSite??"",
                r.Description??"",
                r.CreatedDateTimeFa??"",
            }).ToList();
            if (rows != null && rows.Count > 0)
                dataForExcel.AddRange(rows);

        }

        // The resulting string[][] is accepted where object[][] is expected through array
        // covariance.
        var source = dataForExcel.ToArray();

        var excelWriter = new ExcelWriterCommand(source);
        return await _mediator.Send(excelWriter);
    }
}

/// <summary>
/// Wraps a table of rows and cells, each row an array of objects, as a request whose reply is the
/// generated Excel stream.
/// </summary>
public class ExcelWriterCommand : IRequest<Response<MemoryStream>>
{
    public ExcelWriterCommand(object[][] data)
    {
        Data = data;
    }

    public object[][] Data { get; }
}
public class ExcelWriterCommandHandler : BaseRequestHandler<ExcelWriterCommand, Response<MemoryStream>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IExcelService _excelService;

    public ExcelWriterCommandHandler(IExcelService excelService, IMapper mapper) : base(mapper)
    {
        _excelService = excelService;
    }

    protected override async Task<Response<MemoryStream>> HandleRequestAsync(ExcelWriterCommand input, CancellationToken cancellationToken)
    {
        // The stream from the excel service is returned with the success flag set; there is no
        // catch here, so a failure in the service surfaces as an exception.
        var stream = await _excelService.WriteToExcelAsync(input.Data);

        return new Response<MemoryStream>(stream, true);
    }
}
