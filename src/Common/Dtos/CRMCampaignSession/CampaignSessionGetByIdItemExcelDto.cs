namespace CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

/// <summary>
/// One campaign session as a row of the campaign's Excel export.
/// </summary>
public class CampaignSessionGetByIdItemExcelDto
{
    public int PkfCampaignSession { get; set; }
    public string? CompanyName { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Address { get; set; }
    public string? Email { get; set; }
    public string? RequestedService { get; set; }
    public int ImportanceDegree { get; set; }
    public string? WebSite { get; set; }
    public string? Description { get; set; }
    public string? CreatedDateTimeFa { get; set; }
}
