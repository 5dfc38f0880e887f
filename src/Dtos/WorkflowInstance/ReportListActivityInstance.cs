/*
 * Row shape for an activity-instance report. It carries an SpName attribute with the value shown,
 * and each property carries Display and Visible attributes that GenFormGridFieldFactory.CreateFrom
 * reads for captions and visibility. The visible columns are the name, executor, string dates and
 * message. The DateTime fields, the form URL, the new-page flag and the ids stay hidden.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Dtos.WorkflowInstance
{
    [SpName("rvnstpReportListActivityInstance")]
    public class ReportListActivityInstance
    {

        [Display(Name = "اسم فعالیت")]
        [Visible(true)]
        public string ActivityName { get; set; }

        [Display(Name = "انجام دهنده")]
        [Visible(true)]
        public string ExecuterByTitle { get; set; }
        /// <summary>
        /// The visible string CreatedAtFa sits next to the hidden DateTime? CreatedAt. Under
        /// MapType both become "text", because the nullable DateTime does not match
        /// typeof(DateTime).
        /// </summary>
        [Display(Name = "تاریخ و ساعت ایجاد")]
        [Visible(true)]
        public string? CreatedAtFa { get; set; }

        [Display(Name = "تاریخ و ساعت ایجاد انگلیسی")]
        [Visible(false)]
        public DateTime? CreatedAt { get; set; }

        [Display(Name = "تاریخ و ساعت انجام")]
        [Visible(true)]
        public string CompletedAtFa { get; set; }

        [Display(Name = "تاریخ و ساعت انجام انگلیسی")]
        [Visible(false)]
        public DateTime? CompletedAt { get; set; }

        [Display(Name = "توضیحات ارجاع")]
        [Visible(true)]
        public string Message { get; set; }

        [Display(Name = "لینک فرم مرتبط")]
        [Visible(false)]
        public string? HistoryFormUrl { get; set; }

        /// <summary>
        /// This is a non-nullable bool, so MapType gives it "checkbox" even though the column is
        /// hidden.
        /// </summary>
        [Display(Name = "باز شدن در صفحه جدید")]
        [Visible(false)]
        public bool HistoryFormIsNewPage { get; set; }
        [Display(Name = "شناسه فرآیند اجرایی")]
        [Visible(false)]
        public int? WorkflowInstanceId { get; set; }
        [Display(Name = "شناسه فعالیت اجرایی")]
        [Visible(false)]
        public int Id { get; set; }
        /// <summary>
        /// A Guid has no MapType case, so this hidden key column is typed "text".
        /// </summary>
        [Display(Name = "شناسه فعالیت تعریف شده")]
        [Visible(false)]
        public Guid ActivityDefinitionId { get; set; }



    }
}
