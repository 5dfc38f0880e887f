/*
 * Request for one campaign session by its PkfCRMCampaignSession key, answered as a
 * CampaignSessionGetByIdItemDto.
 */
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

public class CRMCampaignSessionGetByIdQuery : IRequest<Response<CampaignSessionGetByIdItemDto>>
{
    public int PkfCRMCampaignSession { get; set; }
}
