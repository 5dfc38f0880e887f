/*
 * Row shape for activity-instance comments, carrying an SpName attribute with the value shown.
 * Display and Visible attributes drive grid generation: the three integer ids and the file id are
 * hidden, and the activity name, comment, creation date string and executor name are shown.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Dtos.WorkflowInstance
{
    [SpName("rvnstpReportListActivityInstanceComment")]
    public class ReportListActivityInstanceComment
    {
        /// <summary>
        /// The blank line below does not matter, because these attributes still apply to Id.
        /// </summary>
        [Display(Name = "شناسه توضیحات فعالیت اجرایی")]
        [Visible(false)]

        public int Id { get; set; }
        [Display(Name = "شناسه فعالیت اجرایی")]
        [Visible(false)]
        public int ActivityInstanceId { get; set; }
        [Display(Name = "شناسه جریان کاری اجرایی")]
        [Visible(false)]
        public int WorkflowInstanceId { get; set; }

        /// <summary>
        /// Guid? matches no MapType case, so the generated column type is "text".
        /// </summary>
        [Display(Name = "شناسه فایل")]
        [Visible(false)]
        public Guid? AttachFileId { get; set; }

        [Display(Name = "نام فعالیت")]
        [Visible(true)]
        public string ActivityName { get; set; }

        [Display(Name = "توضیح")]
        [Visible(true)]
        public string Comment { get; set; }

        [Display(Name = "تاریخ ساخت")]
        [Visible(true)]
        public string? CreatedAtFa { get; set; }


        [Display(Name = "مجری")]
        [Visible(true)]
        public string ExecutorFullName { get; set; }
    }
}
