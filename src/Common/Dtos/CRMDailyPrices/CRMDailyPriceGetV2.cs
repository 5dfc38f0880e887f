using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    /// <summary>
    /// Each row carries its price list's header fields next to one detail line's fields, so the
    /// header values repeat on every detail row of the same list. Keep property names and types in
    /// step with the result columns of the procedure named in SpName. Serial is an int here but a
    /// string in CRMDailyPriceByIdDto, so convert it when moving between the two. The ids marked
    /// Visible(false) are still carried in every row. Strings without initializers stay null when
    /// no value comes back.
    /// </summary>
    [SpName("CRMStpAllCRMDailyPriceGridV2")]
    public class CRMDailyPriceGetV2 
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
        /// شناسه جزئیات
        /// </summary>
        [Display(Name = "شناسه جزئیات")]
        [Visible(false)]
        public int PkfCRMDailyPriceDetail { get; set; }

        /// <summary>
        /// مدت از فاکتور
        /// </summary>
        [Display(Name = "مدت از فاکتور")]
        [Visible(true)]
        public int Usance { get; set; }

        /// <summary>
        /// مدت از وزن
        /// </summary>
        [Display(Name = "مدت از وزن")]
        [Visible(true)]
        public decimal UsanceWeight { get; set; }

        /// <summary>
        /// حداکثر موجودی قابل فروش
        /// </summary>
        [Display(Name = "حداکثر موجودی")]
        [Visible(true)]
        public decimal SalableInventory { get; set; }

        /// <summary>
        /// مبلغ واحد اصلی
        /// </summary>
        [Display(Name = "مبلغ واحد اصلی")]
        [Visible(true)]
        public decimal Fee1 { get; set; }

        /// <summary>
        /// مبلغ واحد فرعی
        /// </summary>
        [Display(Name = "مبلغ واحد فرعی")]
        [Visible(true)]
        public decimal Fee2 { get; set; }

        /// <summary>
        /// حداکثر مبلغ تخفیف واحد اصلی
        /// </summary>
        [Display(Name = "حداکثر مبلغ تخفیف واحد اصلی")]
        [Visible(true)]
        public decimal Discount1 { get; set; }

        /// <summary>
        /// حداکثر مبلغ تخفیف واحد فرعی
        /// </summary>
        [Display(Name = "حداکثر مبلغ تخفیف واحد فرعی")]
        [Visible(true)]
        public decimal Discount2 { get; set; }

        /// <summary>
        /// نام کالا
        /// </summary>
        [Display(Name = "نام کالا")]
        [Visible(true)]
        public string GoodName { get; set; }

        /// <summary>
        /// شناسه کالا
        /// </summary>
        [Display(Name = "شناسه کالا")]
        [Visible(false)]
        public int PkfGood { get; set; }

        /// <summary>
        /// توضیحات
        /// </summary>
        [Display(Name = "توضیحات")]
        [Visible(true)]
        public string Description { get; set; }

        /// <summary>
        /// شناسه انبار
        /// </summary>
        [Display(Name = "شناسه انبار")]
        [Visible(false)]
        public int PkfStore { get; set; }

        /// <summary>
        /// شناسه پروژه
        /// </summary>
        [Display(Name = "شناسه پروژه")]
        [Visible(false)]
        public int PkfProject { get; set; }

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

        /// <summary>
        /// نام ویرایشگر جزئیات
        /// </summary>
        [Display(Name = "نام ویرایشگر جزئیات")]
        [Visible(true)]
        public string DetailEditorFullName { get; set; }

        /// <summary>
        /// نام سازنده جزئیات
        /// </summary>
        [Display(Name = "نام سازنده جزئیات")]
        [Visible(true)]
        public string DetailCreatorFullName { get; set; }
    }
}
