/*
 * Returns the stored SMS mobile number of each requested contact, together with the contact's name
 * and the property title, wrapped in a successful response; the filtering and projection are done
 * in a single query over the contact property values.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using MediatR;

namespace CrmWebApi.Application.Features.CRMContact.Queries
{
    /// <summary>
    /// Carries the contact keys to look up; a contact with no SMS mobile value simply produces no
    /// row.
    /// </summary>
    public record CRMContactGetSMSNumberPropertyQuery(List<int> pkfContacts) : IRequest<Response<List<CRMContactWithPropertyValueGetDto>>>;

    public class CRMContactGetSMSNumberPropertyQueryHandler : BaseRequestHandler<CRMContactGetSMSNumberPropertyQuery, Response<List<CRMContactWithPropertyValueGetDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        public CRMContactGetSMSNumberPropertyQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
           : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<CRMContactWithPropertyValueGetDto>>> HandleRequestAsync(CRMContactGetSMSNumberPropertyQuery input, CancellationToken cancellationToken)
        {
            // Keeps only values of the MobileSMS property whose owning customer key is in the
            // list, and projects each one straight into the DTO; a missing customer key maps to 0.
            var result = _unitOfWork.CRMContactPropertyValues.GetAll.Where(x => x.CRMContactProperty.PKFProperty == (int)EContactProperty.MobileSMS && input.pkfContacts.Contains((int)x.FkfCustomer)).Select(x => new CRMContactWithPropertyValueGetDto
            {
                PkfContact = x.FkfCustomer ?? 0,
                Name = x.CRMContact.Name,
                Family = x.CRMContact.Family,
                Title = x.CRMContactProperty.Title,
                UserValue = x.UserValue
            }).ToList();
            // Success is reported even when nothing matched, in which case the list is empty.
            return new Response<List<CRMContactWithPropertyValueGetDto>>(result, true);
        }
    }
}
