namespace CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

/// <summary>
/// Start data of a new campaign session form.
/// </summary>
public class CampaignSessionInformationStartDto
{
    public string? FullName { get; set; }
    public int Code { get; set; }
    public string? CreateDateTimeFa { get; set; }
    public int PkfCRMCampaign { get; set; }
}
