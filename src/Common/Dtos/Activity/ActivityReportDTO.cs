/*
 * Input for a report on an activity. It carries the activity and status ids, a date and time range
 * as strings, the report text, cost flags and an amount. Most fields default to 0, empty or false.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Activity
{
    public class ActivityReportDTO
    {
 
            [Required(ErrorMessage = "ارسال کد فعالیت الزامی است.")]
            public long fkfActivity { get; set; } = 0;

        [Required(ErrorMessage = "ارسال کد وضعیت الزامی است.")]
        public long fkfActivityStatus { get; set; } = 0;
        public int fkfType { get; set; } = 0;
        public int fkfEmployee { get; set; } = 0;
        public string DateFrom { get; set; } = "";
        public string DateTo { get; set; } = "";
        public string FromTime { get; set; } = "";
        public string ToTime { get; set; } = "";
        /// <summary>
        /// Required on a string rejects null, empty and whitespace-only text by default, so the
        /// empty default fails validation until text is supplied.
        /// </summary>
        [Required(ErrorMessage = "ارسال متن گزارش الزامی است.")]
        public string  Memo { get; set; } = "";
        public bool  WithCost { get; set; } = false;
        public bool  BeAgreed { get; set; } = false; 
        public long Cost { get; set; } = 0;
        /// <summary>
        /// The report key starts at 0.
        /// </summary>
        public long pkfActReport { get; set; } = 0;
        public string Code { get; set; } = "";
    }
   
}
