using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    /// <summary>
    /// Header-only counterpart of CRMDailyPriceGetV2: the same list fields, editor and creator
    /// names, and no detail columns. Keep property names and types in step with the procedure named
    /// in SpName. Strings stay null when no value is supplied.
    /// </summary>
    [SpName("CRMStpCRMDailyPriceHeaderGridV2")]
    public class CRMDailyPriceHeaderGetV2
    {

        /// <summary>
        /// شناسه
        /// </summary>
        [Display(Name = "شناسه")]
        [Visible(false)]
        public int PkfCRMDailyPrice { get; set; }

        /// <summary>
        /// سریال
        /// </summary>
        [Display(Name = "سریال")]
        [Visible(true)]
        public int Serial { get; set; }

        /// <summary>
        /// نسخه
        /// </summary>
        [Display(Name = "نسخه")]
        [Visible(true)]
        public string Version { get; set; }

        /// <summary>
        /// معتبر از تاریخ
        /// </summary>
        [Display(Name = "معتبر از تاریخ")]
        [Visible(true)]
        public string ValidityFromDate { get; set; }

        /// <summary>
        /// معتبر از زمان
        /// </summary>
        [Display(Name = "معتبر از زمان")]
        [Visible(true)]
        public string ValidityFromTime { get; set; }

        /// <summary>
        /// معتبر تا تاریخ
        /// </summary>
        [Display(Name = "معتبر تا تاریخ")]
        [Visible(true)]
        public string ValidityToDate { get; set; }

        /// <summary>
        /// معتبر تا زمان
        /// </summary>
        [Display(Name = "معتبر تا زمان")]
        [Visible(true)]
        public string ValidityToTime { get; set; }

        /// <summary>
        /// سال مالی
        /// </summary>
        [Display(Name = "سال مالی")]
        [Visible(true)]
        public int AccYear { get; set; }

        /// <summary>
        /// نام سازنده لیست
        /// </summary>
        [Display(Name = "نام سازنده")]
        [Visible(true)]
        public string CreatorFullName { get; set; }

        /// <summary>
        /// نام ویرایشگر لیست
        /// </summary>
        [Display(Name = "نام ویرایشگر")]
        [Visible(true)]
        public string EditorFullName { get; set; }
    }
}
