/*
 * Defines the request for a pro-forma rule check, identified by the pro-forma key alone and
 * answered with a Response that wraps CheckRuleForProformaQueryDto.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Domain;
using CrmWebApi.Application.Common.Dtos.Goods;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.SqlRuns;
using CrmWebApi.Domain;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CheckRuleForProformas.Queries
{
    public class CheckRuleForProformaQuery : IRequest<Response<CheckRuleForProformaQueryDto>>
    {
        /// <summary>
        /// Key of the pro-forma whose rules are to be checked.
        /// </summary>
        public int PkfProforma { get; set; }
    }
}
