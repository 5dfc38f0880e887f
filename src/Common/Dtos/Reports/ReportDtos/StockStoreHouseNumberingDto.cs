/*
 * Row shape for a storehouse stock-numbering report, tagged with SpName. Every column is visible.
 * Five text columns describe the good, its units, the store and the project. Two decimal balance
 * columns carry Aggregation(AggType.sum).
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Reports.ReportDtos
{
    [SpName("salstpReportStockStoreHouseNumbering")]
    public class StockStoreHouseNumberingDto
    {
        [Display(Name = "کالا")]
        [Visible(true)]
        public string goodName { get; set; }

        [Display(Name = "واحد اصلی")]
        [Visible(true)]
        public string unitName1 { get; set; }

        [Display(Name = "واحد فرعی")]
        [Visible(true)]
        public string unitName2 { get; set; }

        [Display(Name = "انبار")]
        [Visible(true)]
        public string storeName { get; set; }

        [Display(Name = "قرارداد")]
        [Visible(true)]
        public string project { get; set; }

        /// <summary>
        /// The sum aggregation is attached only to these two decimal columns. The text columns
        /// above have none.
        /// </summary>
        [Display(Name = "مانده واحد اصلی")]
        [Aggregation(AggType.sum)]
        [Visible(true)]
        public decimal amount1 { get; set; }

        [Display(Name = "مانده واحد فرعی")]
        [Aggregation(AggType.sum)]
        [Visible(true)]
        public decimal amount2 { get; set; }

    }
}
