/*
 * Loads one campaign by key together with its sessions and maps it to a detail DTO with
 * AutoMapper.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMCampaigns;
using CleanArchitecture.Application.Features;
using MediatR;
using System.Threading;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Domain.Entities;
using AutoMapper;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

public class CRMCampaignGetByIdQuery : IRequest<Response<CRMCampaignGetByIdDto>>
{
    public int PkfCampaign { get; set; }
}
public class CRMCampaignGetByIdQueryHandler : BaseRequestHandler<CRMCampaignGetByIdQuery, Response<CRMCampaignGetByIdDto>>
{
    private readonly ISylerioUnitOfWork _unitOfwork;
    private readonly IMapper _mapper;

    public CRMCampaignGetByIdQueryHandler(ISylerioUnitOfWork unitOfwork, IMapper mapper)
    {
        _unitOfwork = unitOfwork;
        _mapper = mapper;
    }

    protected override async Task<Response<CRMCampaignGetByIdDto>> HandleRequestAsync(CRMCampaignGetByIdQuery input, CancellationToken cancellationToken)
    {
        Response<CRMCampaignGetByIdDto> result = new Response<CRMCampaignGetByIdDto>();

        // Include brings the campaign's sessions in with it, so the mapping to the DTO can read
        // them without a further query.
        var campaign = await _unitOfwork.CRMCampaigns.GetAll.Include(x => x.CRMCampaignSessions)
            .FirstOrDefaultAsync(x => x.PkfCampaign == input.PkfCampaign);

        // When no campaign matches, campaign is null and this handler reports no error; the
        // response is returned with whatever the mapper produces for null.
        result.Data = _mapper.Map<CRMCampaignGetByIdDto>(campaign);

        return result;
    }
}
