using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    /// <summary>
    /// One row of the daily price detail grid. Keep property names and types in step with the
    /// result columns of the procedure named in SpName. Display gives each column its header. The
    /// Visible(false) members are ids, kept in the row so it can be traced back to its price list,
    /// good, store and project. The string members have no initializer and stay null when no value
    /// is supplied. Amounts here are decimal, while the create DTO carries them as int.
    /// </summary>
    [SpName("CRMStpAllCRMDailyPriceDetailGridV2")]
    public class CRMDailyPriceDetailGetV2
    {

        /// <summary>
        /// شناسه لیست قیمت روزانه
        /// </summary>
        [Display(Name = "شناسه لیست قیمت روزانه")]
        [Visible(false)]
        public int FkfCrmDailyPrice { get; set; }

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
        /// نام سازنده
        /// </summary>
        [Display(Name = "نام سازنده")]
        [Visible(true)]
        public string CreatorFullName { get; set; }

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


        /// <summary>
        /// از تاریخ موجود در انبار
        /// </summary>
        [Display(Name = "از تاریخ موجود در انبار")]
        [Visible(true)]
        public string validityDateInventoryStart { get; set; }


        /// <summary>
        /// تا تاریخ موجود در انبار
        /// </summary>
        [Display(Name = "تا تاریخ موجود در انبار")]
        [Visible(true)]
        public string validityDateInventoryEnd { get; set; }
    }
}
