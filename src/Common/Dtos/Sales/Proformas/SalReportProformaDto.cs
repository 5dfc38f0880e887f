/*
 * Describes one row of the proforma report named by the SpName attribute,
 * salstpReportProformaForCrm, with proforma, contact and goods values. Each property has a Display
 * name and a Visible flag. Eight are marked Visible(true). The other six, the identifiers plus
 * accYear and createDate, are marked Visible(false).
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    [SpName("salstpReportProformaForCrm")]

    public class SalReportProformaDto
    {
        [Display(Name = "شناسه پیش فاکتور")]
        [Visible(false)]
        public int pkfProforma { get; set; }
        [Display(Name = "شماره پیش فاکتور")]
        [Visible(true)]
        public int serial { get; set; }
        [Display(Name = "شناسه مخاطب")]
        [Visible(false)]
        public int FkfContact { get; set; }
        [Display(Name = "سال مالی")]
        [Visible(false)]
        public int accYear { get; set; }
        [Display(Name = "تاریخ ایجاد پیش فاکتور")]
        [Visible(false)]
        public string createDate { get; set; }
        [Display(Name = "شناسه وضعیت پیش فاکتور")]
        [Visible(false)]
        public int FkfStatus { get; set; }
        /// <summary>
        /// proformaDate and createDate are both strings, so this type applies no date format.
        /// </summary>
        [Display(Name = "تاریخ پیش فاکتور")]
        [Visible(true)]
        public string proformaDate { get; set; }
        [Display(Name = "نام مخاطب")]
        [Visible(true)]
        public string contactName { get; set; }
        [Display(Name = "شناسه کالا")]
        [Visible(false)]
        public int FkfGoods { get; set; }
        /// <summary>
        /// amount1 and amount2 pair with unitName1 and unitName2 further down.
        /// </summary>
        [Display(Name = "مقدار واحد اصلی")]
        [Visible(true)]
        public double amount1 { get; set; }
        [Display(Name = "مقدار واحد فرعی")]
        [Visible(true)]
        public double amount2 { get; set; }

        [Display(Name = "نام کالا")]
        [Visible(true)]
        public string goodName { get; set; }

        [Display(Name = "واحد اصلی")]
        [Visible(true)]
        public string unitName1 { get; set; }

        [Display(Name = "واحد فرعی")]
        [Visible(true)]
        public string unitName2 { get; set; }
    }
}
