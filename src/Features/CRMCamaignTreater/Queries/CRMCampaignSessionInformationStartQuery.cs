/*
 * Prepares the opening data for a new campaign session form. The handler derives a proposed
 * session code from the highest existing session key, looks up the contact by key and, when found,
 * returns the contact's full name, that code, the current local time as a Persian date-time and
 * the given campaign id. When the contact is not found, Data stays null and no error is added.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;
using CleanArchitecture.Application.Features;
using MediatR;
using System.Threading;
using CrmWebApi.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Domain.Extensions;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

public class CRMCampaignSessionInformationStartQuery : IRequest<Response<CampaignSessionInformationStartDto>>
{
    public int PkfCRMCampaign { get; set; }
    public int PkfCRMContact { get; set; }
}

public class CRMCampaignSessionInformationStartQueryHandler : BaseRequestHandler<CRMCampaignSessionInformationStartQuery, Response<CampaignSessionInformationStartDto>>
{
    private readonly ISylerioUnitOfWork _unitOfwork;

    public CRMCampaignSessionInformationStartQueryHandler(ISylerioUnitOfWork unitOfwork)
    {
        _unitOfwork = unitOfwork;
    }

    protected override async Task<Response<CampaignSessionInformationStartDto>> HandleRequestAsync(CRMCampaignSessionInformationStartQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<CampaignSessionInformationStartDto>();

        // maxCodeFinal stays 0 only if the highest key is negative; otherwise it is set to 1 or to
        // the highest key plus one.
        var maxCodeFinal = 0;
        var campaignSessions = _unitOfwork.CRMCampaignSessions.GetAll;
        if (campaignSessions.Count() > 0)
        {
            // AsEnumerable makes Max run in memory over all session rows read from the store; for
            // example a highest key of 41 gives code 42, and a highest key of 0 gives 1.
            var maxSessionKey = _unitOfwork.CRMCampaignSessions.GetAll.AsEnumerable().Max(x => x.PkfCRMCampaignSession);
            if (maxSessionKey >= 0)
                maxCodeFinal = (maxSessionKey == 0 ? 1 : maxSessionKey + 1);
        }
        else
        {
            // An empty session table gives code 1.
            maxCodeFinal = 1;
        }

        // Only a matching contact fills the response; for an unknown contact id the result is
        // returned with null data.
        var crmContact = await _unitOfwork.CRMContact.GetAll.FirstOrDefaultAsync(x => x.PkfContact == input.PkfCRMContact);
        if (crmContact != null)
        {
            // FullName joins Name and Family with one space, and the creation time comes from the
            // server's local clock at the moment of the call.
            result.Data = new CampaignSessionInformationStartDto()
            {
                FullName = crmContact.Name + " " + crmContact.Family,
                Code = maxCodeFinal,
                CreateDateTimeFa = DateTime.Now.ToPersianDateTime(),
                PkfCRMCampaign = input.PkfCRMCampaign
            };
        }

        return result;
    }
}
