namespace CrmWebApi.Application.Common.Dtos.CRMCampaignSession;

/// <summary>
/// A file attached to a campaign session form; FileData is the file's content in base64.
/// </summary>
public class AttachFileRequestCampaignDto
{
    public string? FileName { get; set; }
    public string FileData { get; set; } = string.Empty;
    public string? FileExtension { get; set; }
}
