/*
 * Removes the contact-relation row whose child contact matches the given contact id, answering
 * true when a row was found and deleted and false when none matched.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Delete;

public class CRMDeleteRelatedPersonCommand : IRequest<Response<bool>>
{
    public int PkfCRMContact { get; set; }
}

public class CRMDeleteRelatedPersonCommandHandler : BaseRequestHandler<CRMDeleteRelatedPersonCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;

    public CRMDeleteRelatedPersonCommandHandler(ISylerioUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(CRMDeleteRelatedPersonCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<bool>();

        // FirstOrDefaultAsync picks a single match, so if the contact is the child in several
        // relations only one of them is removed per call.
        var contactRelation = await _unitOfWork.CRMContactRelations.GetAll.FirstOrDefaultAsync(x => x.FkfContactChild == input.PkfCRMContact);
        if (contactRelation != null)
        {
            _unitOfWork.CRMContactRelations.Delete(contactRelation);
            await _unitOfWork.Commit(cancellationToken);
            result.Data = true;
            return result;
        }
        // Finding no relation is not raised as an error; the response simply carries false.
        result.Data = false;
        return result;
    }
}
