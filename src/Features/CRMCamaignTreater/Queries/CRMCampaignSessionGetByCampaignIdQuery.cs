using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

/// <summary>
/// The sessions of one campaign, as rows of the campaign's Excel export.
/// </summary>
public class CRMCampaignSessionGetByCampaignIdQuery : IRequest<Response<List<CampaignSessionGetByIdItemExcelDto>>>
{
    public int PkfCRMCampaign { get; set; }
}
