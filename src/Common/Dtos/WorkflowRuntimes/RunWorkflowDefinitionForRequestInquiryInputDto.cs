/*
 * Input values: an optional workflowDefinitionId and FkfTreater, required contact, inquiry,
 * admin-contact and employee ids, a Title, serial, isLegal flag and an integer expireTimeProforma.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Application.Common.Dtos.WorkflowRuntimes
{
    public class RunWorkflowDefinitionForRequestInquiryInputDto
    {
        public int? workflowDefinitionId { get; set; }
        public string Title { get; set; }
        public int serial { get; set; }
        public int FkfContact { get; set; }
        public int PkfCrmRequestInquiry { get; set; }
        public int pkfContactAdmin { get; set; }
        public int pkfEmployee { get; set; }
        public bool isLegal { get; set; }
        public int? FkfTreater { get; set; }
        public int expireTimeProforma { get; set; }
    }
}
