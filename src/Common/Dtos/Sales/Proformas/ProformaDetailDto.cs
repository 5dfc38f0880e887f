/*
 * Abstract base for a proforma detail row: store, goods, two amounts, fee, discount and agreed-fee
 * values. ProformaDto constrains its TDetail to this type, so the create, update and get shapes
 * all carry rows derived from it. fkfGood and FkfGoods are two independent properties.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public abstract class ProformaDetailDto
    {
        public int? pkfProformaDetail { get; set; }
        public int? FkfProforma { get; set; }
        public int FkfStore { get; set; }
        public int fkfGood { get; set; }
        public string storeName { get; set; }
        public string goodCode { get; set; }
        public string goodName { get; set; }
        public string project { get; set; }
        public int FkfGoods { get; set; }
        public double amount1 { get; set; }
        public double amount2 { get; set; }
        public double fee { get; set; }
        public long discountP { get; set; }
        public string memo { get; set; } = "";
        public double discountPercent { get; set; }
        public double feeAgreement { get; set; }
        public int calcBase { get; set; }
        /// <summary>
        /// Package entries start as an empty list, so the property is not null by default.
        /// </summary>
        public List<ProformaPackageDetailDto> proformaPackageDetailDtos { get; set; } = new List<ProformaPackageDetailDto>();
    }
}
