/*
 * Summary of one workflow instance: ids, several display titles, creation and completion dates as
 * strings, and the matching DateTime values.
 */
using System;

namespace CrmWebApi.Application.Dtos.WorkflowInstance
{
    public class WorkflowInstanceDto
    {
        public int Id { get; set; }
        public int WorkflowDefinitionId { get; set; }
        public string WorkflowDefinitionTitle { get; set; }
        public string Title { get; set; }
        public string CreatedByTitle { get; set; }
        public string ExecuterTitle { get; set; }
        public string CorrelationTitle { get; set; }
        public string CreatedAtFa { get; set; }
        public string CompletedAtFa { get; set; }
        public string CurrentActivityTitle { get; set; }
        /// <summary>
        /// CreatedAt is non-nullable, so an unset value reads as DateTime.MinValue. CompletedAt is
        /// nullable and can be null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? CompletedAt { get; set; }
    }
}
