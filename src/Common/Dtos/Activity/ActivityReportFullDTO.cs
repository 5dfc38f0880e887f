/*
 * Adds an attachment list to the report input. The list is null unless a caller assigns it.
 */
namespace CrmWebApi.Application.Common.Dtos.Activity
{
  public class ActivityReportFullDTO: ActivityReportDTO
    {
        public List<AttachmentDTO> Attachments { get; set; }
    }
}
