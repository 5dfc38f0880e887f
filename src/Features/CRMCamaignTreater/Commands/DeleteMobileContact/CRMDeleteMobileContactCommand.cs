/*
 * Removes a contact's phone entry, stored as a property value row, answering true when such a row
 * was found and deleted and false otherwise.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.DeleteMobileContact;

public class CRMDeleteMobileContactCommand : IRequest<Response<bool>>
{
    public int PkfCRMContact { get; set; }
}

public class CRMDeleteMobileContactCommandHandler : BaseRequestHandler<CRMDeleteMobileContactCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;

    public CRMDeleteMobileContactCommandHandler(ISylerioUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(CRMDeleteMobileContactCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<bool>();

        // The row must match both the contact id and the Phone property id from EContactProperty;
        // only the first such row is deleted, so a contact with two phone rows keeps one after a
        // single call.
        var mobileContact = await _unitOfWork.CRMContactPropertyValues.GetAll.FirstOrDefaultAsync(x => x.FkfCustomer == input.PkfCRMContact && x.FkfProperty == (int)EContactProperty.Phone);
        if (mobileContact != null)
        {
            _unitOfWork.CRMContactPropertyValues.Delete(mobileContact);
            await _unitOfWork.Commit(cancellationToken);
            result.Data = true;
            return result;
        }
        // No matching phone row gives a false result rather than an error.
        result.Data = false;
        return result;
    }
}
