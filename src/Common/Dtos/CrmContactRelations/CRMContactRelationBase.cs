using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CrmContactRelations
{
    /// <summary>
    /// دیتا ترنسفر آبجکت پایه برای ارتباط مخاطبین
    /// </summary>
    public class CRMContactRelationBase
    {
        /// <summary>
        /// شناسه مخاطب مبدا
        /// </summary>
        public int FkfContactParent { get; set; }

        /// <summary>
        /// شناسه مخاطب مقصد
        /// </summary>
        public int? FkfContactChild { get; set; }

        /// <summary>
        /// شناسه نوع ارتباط بین دو مخاطب
        /// </summary>
        public int FkfCRMContactRelationType { get; set; }

        /// <summary>
        /// شناسه شغل مخاطب مبدا 
        /// </summary>
        public int FkfCRMContactJob { get; set; }

        /// <summary>
        /// تاریخ شروع به صورت شمسی
        /// </summary>
        public string? ActiveFromDateShamsi { get; set; }

        /// <summary>
        /// تاریخ پایان به صورت شمسی
        /// </summary>
        public string? ActiveToDateShamsi { get; set; }

        /// <summary>
        /// توضیحات
        /// </summary>
        public string? Memo { get; set; }
    }
}
