/*
 * Carries the primary key of the pay detail to remove, as a MediatR request answered with a
 * Response<bool>.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Delete;
public class SalProformaPayDetailDeleteCommand : IRequest<Response<bool>>
{
    public int PkfSalProformaPayDetail { get; set; }
}
