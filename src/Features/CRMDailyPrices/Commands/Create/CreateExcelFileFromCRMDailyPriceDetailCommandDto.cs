/*
 * Request carrying the id of the daily price list whose details are to be exported; the handler
 * returns the workbook as a MemoryStream inside a Response.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{

    public class CreateExcelFileFromCRMDailyPriceDetailCommandDto : IRequest<Response<MemoryStream>>
    {
        public int PkfCRMDailyPrice { get; set; }
    }
}
