/*
 * Grid row for execution log entries, with each property carrying a Display name and a Visible
 * flag. Unlike the workflow list rows, the Gregorian Timestamp is shown next to its TimestampFa
 * string.
 */
using CrmWebApi.Domain.Attributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.RvnWorkflows
{
    [SpName("rvnstpReportListExecutionLog")]

    public class RvnReportListExecutionLogDto
    {
        [Display(Name = "شناسه فعالیت")]
        [Visible(false)]
        public int ActivityInstanceId { get; set; }


        [Display(Name = "نام فعالیت")]
        [Visible(true)]
        public string? ActivityName { get; set; }


        /// <summary>
        /// Hidden even though it is a code, whereas the kartable lists show LastActivityCode.
        /// </summary>
        [Display(Name = "کد فعالیت")]
        [Visible(false)]
        public string? ActivityCode { get; set; }


        /// <summary>
        /// Non-nullable, so an unset value shows as DateTime.MinValue.
        /// </summary>
        [Display(Name = "زمان انجام میلادی")]
        [Visible(true)]
        public DateTime Timestamp { get; set; }


        [Display(Name = "زمان انجام")]
        [Visible(true)]
        public string TimestampFa { get; set; }

        /// <summary>
        /// Spelled Executer here and in RvnWorkflowInstanceCurrentStateResponseDto but Executor in
        /// the kartable lists, so any name-based mapping must use the exact spelling.
        /// </summary>
        [Display(Name = "مجری")]
        [Visible(true)]
        public string Executer { get; set; }

        [Display(Name = "توضیح")]
        [Visible(true)]
        public string Message { get; set; }

        [Display(Name = "وضعیت فعالیت")]
        [Visible(true)]
        public string ActivityStatusNameFa { get; set; }

    }


}
