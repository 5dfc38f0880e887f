/*
 * Returns every campaign as a list of summary DTOs, projected straight from the campaign query
 * with dates passed through time-stripping extensions and a count of each campaign's sessions,
 * then marks the response as succeeded with a Persian success message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using System.Threading;
using CrmWebApi.Application.Common.Interfaces;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Extensions;
using CrmWebApi.Application.Common.Dtos.CRMCampaigns;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

public class CRMCampaignGetAllQuery : IRequest<Response<List<CRMCampaignGetAllDto>>>
{

}
public class CRMCampaignGetAllQueryHandler : BaseRequestHandler<CRMCampaignGetAllQuery, Response<List<CRMCampaignGetAllDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfwork;
    private readonly IMapper _mapper;

    public CRMCampaignGetAllQueryHandler(ISylerioUnitOfWork unitOfwork, IMapper mapper)
    {
        _unitOfwork = unitOfwork;
        _mapper = mapper;
    }

    protected override async Task<Response<List<CRMCampaignGetAllDto>>> HandleRequestAsync(CRMCampaignGetAllQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<CRMCampaignGetAllDto>>();

        // The projection runs as part of the query, so the session count is taken from the
        // CRMCampaignSessions navigation inside the query instead of loading the sessions as
        // entities; both the Persian and ISO start and end dates have their time part removed by
        // the extension methods.
        result.Data = await _unitOfwork.CRMCampaigns.GetAll.Select(c => new CRMCampaignGetAllDto()
        {
            PkfCampaign = c.PkfCampaign,
            Title = c.Title,
            StartDateFa = c.StartDateFa.RemoveTimeFromPersianDate(),
            EndDateFa = c.EndDateFa.RemoveTimeFromPersianDate(),
            Description = c.Description,
            CRMCampaignSessionCount = c.CRMCampaignSessions.Count(),
            CampaignPurpose = c.CampaignPurpose,
            Infrastructure = c.Infrastructure,
            StartDate = c.StartDate.RemoveTimeFromIsoDate(),
            EndDate = c.EndDate.RemoveTimeFromIsoDate(),
            IsActive = c.IsActive
        }
        ).ToListAsync(cancellationToken);

        // Success is set explicitly; when no campaigns exist the response still succeeds, carrying
        // an empty list.
        result.Succeeded = true;
        result.Messages = "دریافت کمپین\u200Cها با موفقیت انجام شد.";

        return result;
    }
}
