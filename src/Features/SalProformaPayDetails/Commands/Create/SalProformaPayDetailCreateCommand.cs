/*
 * Carries the values for a new SalProformaPayDetail. The create handler maps this object into that
 * entity with AutoMapper. It has no key property, so the stored row's key is whatever the insert
 * produces.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Create;
public class SalProformaPayDetailCreateCommand : IRequest<Response<int>>, IMapFrom<SalProformaPayDetail>
{
    public int? FkfPayType { get; set; }
    public string? PayTypeValue { get; set; }
    public int? PayFor { get; set; }
    public string? PayForValue { get; set; }
    public int? FkfSalProforma { get; set; }
    public DateTime? PayDueDate { get; set; }
    public string? PayDueDateFa { get; set; }
    public int? Percentage { get; set; }
    /// <summary>
    /// Amount is non-nullable, so it is 0 when a request omits it.
    /// </summary>
    public decimal Amount { get; set; }
    public string? Description { get; set; }
    public Guid? UidGenDocument { get; set; }

}
