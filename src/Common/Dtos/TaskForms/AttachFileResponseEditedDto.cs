/*
 * Attachment with optional id and raw bytes; name and extension start as empty strings.
 */
namespace CrmWebApi.Application.Common.Dtos.TaskForms;

public class AttachFileResponseEditedDto
{
    public Guid? Id { get; set; }
    public string FileName { get; set; } = string.Empty;
    public string FileExtension { get; set; } = string.Empty;
    public byte[]? FileData { get; set; }
}
