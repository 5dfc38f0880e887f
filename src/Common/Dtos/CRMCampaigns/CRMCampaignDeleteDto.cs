/*
 * Holds only the campaign key, PkfCampaign, for a delete request.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    public class CRMCampaignDeleteDto
    {
        public int PkfCampaign { get; set; }
    }
}
