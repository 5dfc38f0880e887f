/*
 * Describes one per-user row of the summary report named salstpReportProformaSummaryByUser: the
 * sum and count of all proformas, plus draft, done and cancel splits of each. The user id is the
 * only member marked Visible(false); the other nine are Visible(true).
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    [SpName("salstpReportProformaSummaryByUser")]
    public class SalReportProformaSummaryByUserDto
    {
        /// <summary>
        /// Nullable, so a row may carry no user id.
        /// </summary>
        [Display(Name = "شناسه کاربر")]
        [Visible(false)]
        public int? fkfCreateUser { get; set; }
        [Display(Name = "نام کاربر")]
        [Visible(true)]
        public string createUserFullName { get; set; }
        /// <summary>
        /// Sums are doubles and counts are ints; this type does not check that the three split
        /// values add up to the total.
        /// </summary>
        [Display(Name = "مبلغ پیش فاکتورها")]
        [Visible(true)]
        public double sumProforma { get; set; }
        [Display(Name = "مبلغ تبدیل نشده")]
        [Visible(true)]
        public double sumProformaDraft { get; set; }
        [Display(Name = "مبلغ تبدیل شده")]
        [Visible(true)]
        public double sumProformaDone { get; set; }
        [Display(Name = "مبلغ لغو شده")]
        [Visible(true)]
        public double sumProformaCancel { get; set; }
        [Display(Name = "تعداد پیش فاکتورها")]
        [Visible(true)]
        public int countProforma { get; set; }
        [Display(Name = "تعداد تبدیل نشده")]
        [Visible(true)]
        public int countProformaDraft { get; set; }
        [Display(Name = "تعداد تبدیل شده")]
        [Visible(true)]
        public int countProformaDone { get; set; }
        [Display(Name = "تعداد لغو شده")]
        [Visible(true)]
        public int countProformaCancel { get; set; }


    }

}
