/*
 * Row shape for a stock barcode report, tagged with SpName. Every column is a string, and every
 * one is marked Visible(true) with its own Display caption.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Reports.ReportDtos
{
    [SpName("salstpStockBarcode")]
    public class StockBarcodeDto
    {

        [Display(Name = "شناسه کالا")]
        [Visible(true)]
        public string goodCode { get; set; }

        [Display(Name = "نام کالا")]
        [Visible(true)]
        public string goodName { get; set; }

        [Display(Name = "کد کالا")]
        [Visible(true)]
        public string FkfGoods { get; set; }

        [Display(Name = "واحد")]
        [Visible(true)]
        public string unitName { get; set; }

        [Display(Name = "بارکد")]
        [Visible(true)]
        public string tracing { get; set; }

        /// <summary>
        /// The balance is a string, so it has no Aggregation attribute, unlike the decimal balance
        /// columns in the storehouse numbering report.
        /// </summary>
        [Display(Name = "مانده")]
        [Visible(true)]
        public string mandeh { get; set; }

        [Display(Name = "منشاء")]
        [Visible(true)]
        public string orgion { get; set; }

        [Display(Name = "مکان تخلیه")]
        [Visible(true)]
        public string warehouse { get; set; }
    }
}
