/*
 * One numbered activity row with name and code, plus a file body, Employee and LevelTitle that may
 * each be null.
 */
namespace CrmWebApi.Application.Common.Dtos.WorkflowInstances
{
    public class ActivityWithAttachmentDto
    {
        public int RowNo { get; set; }
        public string ActivityName { get; set; }
        public string ActivityCode { get; set; }
        public byte[]? FileBody { get; set; }
        public string? Employee { get; set; }
        public string? LevelTitle { get; set; }
    }
}
