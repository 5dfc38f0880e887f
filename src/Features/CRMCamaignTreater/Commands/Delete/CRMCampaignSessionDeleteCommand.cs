/*
 * Deletes a campaign session together with its session-contact rows inside one unit-of-work
 * transaction. The handler looks up the session, then the contact rows that reference it, and
 * throws an ApplicationException with a not-found message if either is missing. It then deletes
 * each contact row, deletes the session and commits the transaction, answering true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CleanArchitecture.Application.Features;
using MediatR;
using System.Threading;
using CrmWebApi.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.EntityFrameworkCore;
using Resources;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Delete;

public class CRMCampaignSessionDeleteCommand : IRequest<Response<bool>>
{
    public int PkfCRMCampaignSession { get; set; }
}
public class CRMCampaignSessionDeleteCommandHandler : BaseRequestHandler<CRMCampaignSessionDeleteCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;

    public CRMCampaignSessionDeleteCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(CRMCampaignSessionDeleteCommand input, CancellationToken cancellationToken)
    {
        Response<bool> result = new Response<bool>();

        await _unitOfWork.BeginTransaction(cancellationToken);

        //Step 1
        var campaignSession = await _unitOfWork.CRMCampaignSessions.GetAll.FirstOrDefaultAsync(x => x.PkfCRMCampaignSession == input.PkfCRMCampaignSession);
        // A missing session stops the handler with an exception before anything is deleted.
        if (campaignSession == null)
        {
            throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "اطلاعات جلسه کمپین"));
        }

        //Step 2
        var campaignSessionContact = await _unitOfWork.CRMCampaignSessionContacts.GetAll.Where(x => x.FkfCRMCampaignSession == input.PkfCRMCampaignSession).ToListAsync();
        // A session with no contact rows is also treated as an error, so such a session cannot be
        // removed through this handler.
        if (!campaignSessionContact.Any())
        {
            throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "اطلاعات جلسه کمپین مشتری"));
        }

        // Contact rows point at the session through FkfCRMCampaignSession, so they are removed
        // before the session itself; each removal is saved with its own Commit call.
        foreach (var item in campaignSessionContact)
        {
            _unitOfWork.CRMCampaignSessionContacts.Delete(item);
            await _unitOfWork.Commit(cancellationToken);
        }

        _unitOfWork.CRMCampaignSessions.Delete(campaignSession);
        await _unitOfWork.Commit(cancellationToken);

        // CommitTransaction is reached only after every delete has been saved, and only then is
        // Data set to true.
        await _unitOfWork.CommitTransaction(cancellationToken);

        result.Data = true;
        return result;
    }
}
