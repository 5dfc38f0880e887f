/*
 * A parameterless MediatR request, with an empty body, whose handler replies with a Response
 * wrapping a list of SalProformaPayDetailDto.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Querys.GetAll;
public class SalProformaPayDetailGetAllQuery : IRequest<Response<List<SalProformaPayDetailDto>>>
{
}
