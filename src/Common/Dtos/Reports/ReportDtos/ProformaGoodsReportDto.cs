/*
 * Row shape for a proforma goods report. Each property is one string column, with a Display
 * caption and a Visible flag that decides whether it shows by default. The SpName attribute
 * carries the name string this report type is tagged with.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Reports.ReportDtos
{
    [SpName("salstpGetProformaGoodsReport")]
    public class ProformaGoodsReportDto
    {
        /// <summary>
        /// Only amount1, unit1Name, serial, CreateUser, ContactName and createDate are visible. The
        /// id, code, name and secondary-unit columns are hidden. The amounts are strings here, so
        /// they carry no Aggregation attribute.
        /// </summary>
        [Display(Name = "شناسه")]
        [Visible(false)]
        public string pkfGood { get; set; }

        [Display(Name = "کد کالا")]
        [Visible(false)]
        public string goodCode { get; set; }

        [Display(Name = "نام کالا")]
        [Visible(false)]
        public string goodName { get; set; }

        [Display(Name = "مقدار واحد اصلی")]
        [Visible(true)]
        public string amount1 { get; set; }

        [Display(Name = "مقدار واحد فرعی")]
        [Visible(false)]
        public string amount2 { get; set; }

        [Display(Name = "واحد اصلی")]
        [Visible(true)]
        public string unit1Name { get; set; }

        [Display(Name = "واحد فرعی")]
        [Visible(false)]
        public string unit2Name { get; set; }

        [Display(Name = "شماره پیش فاکتور")]
        [Visible(true)]
        public string serial { get; set; }

        [Display(Name = "صادر کننده")]
        [Visible(true)]
        public string CreateUser { get; set; }

        [Display(Name = "مخاطب")]
        [Visible(true)]
        public string ContactName { get; set; }

        [Display(Name = "تاریخ ایجاد")]
        [Visible(true)]
        public string createDate { get; set; }

    }
}
