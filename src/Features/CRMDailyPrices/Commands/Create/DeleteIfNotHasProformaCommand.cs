using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Domain.Common;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
/// <summary>
/// Request that carries just a price list key; it is answered with a Response&lt;bool&gt;.
/// </summary>
public class DeleteIfNotHasProformaCommand :IRequest<Response<bool>>
{
    public int PkfCRMDailyPrice { get; set; }
}
