/*
 * Holds a proforma header as settable properties: treater, seller, currency, shipment,
 * cancellation and workflow values, with no detail rows. Seller, status and proforma type each
 * appear under both a Pkf and an Fkf name. Each pair is two independent properties that nothing
 * here keeps in step. Error and ColumnInfoIsDirty carry state beside the data.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaFormConfigDto
    {
        public int PkfProforma { get; set; }
        public string ProformaDate { get; set; }
        public int Serial { get; set; }
        public int PkfProformaType { get; set; }
        public string TreaterAddress { get; set; }
        public int CostCenter { get; set; }
        public int TreaterOfficial { get; set; }
        /// <summary>
        /// Nullable, unlike most numbers here, so an absent value stays null rather than 0.
        /// </summary>
        public double? VatTax { get; set; }
        public double? VatSide { get; set; }
        public string GetCondition { get; set; }
        public int Usance { get; set; }
        public int PkfSeller { get; set; }
        public int FkfMarkaz { get; set; }
        public int PkfStatus { get; set; }
        public long AddressNo { get; set; }
        public string Address { get; set; }
        public string StoreNo { get; set; }
        public int PkfContactAdmin { get; set; }
        public int? WorkflowDefinitionId { get; set; }
        public int FkfBuyContract { get; set; }
        public int FkfProformaType { get; set; }
        public int FkfSeller { get; set; }
        public string PayoffDate { get; set; }
        /// <summary>
        /// Vat is a long, while VatTax and VatSide are nullable doubles; nothing in this type
        /// relates them.
        /// </summary>
        public long Vat { get; set; }
        public int FkfDeliveryTerm { get; set; }
        public string Garanti { get; set; }
        public bool InsuranceWithF { get; set; }
        public long Prepayment { get; set; }
        public string SaleSerial { get; set; }
        public string Memo { get; set; }
        public string Banks { get; set; }
        public string Getter { get; set; }
        public string GetterTell { get; set; }
        public int FkfStatus { get; set; }
        public string PayCondition { get; set; }
        public string PINumber { get; set; }
        public int FkfTreaterMoein { get; set; }
        public int FkfTreaterTafzili5 { get; set; }
        public int FkfTreaterTafzili6 { get; set; }
        public int FkfProject { get; set; }
        public int FkfOrigin { get; set; }
        public int FkfTransportMode { get; set; }
        public int FkfCurrencyType { get; set; }
        public string Shipment { get; set; }
        public string PartialShipment { get; set; }
        public double RialRate { get; set; }
        public int FkfContact { get; set; }
        public long ActivityCRM { get; set; }
        public bool IsNotLegal { get; set; }
        public int FkfCancellationReason { get; set; }
        public string CancellationDate { get; set; }
        public string CancellationTime { get; set; }
        public int FkfCancellationUser { get; set; }
        public string CancellationMemo { get; set; }
        public int FkfWorkflowInstance { get; set; }
        /// <summary>
        /// Error starts as an empty string and ColumnInfoIsDirty as false, so a new instance has no
        /// error text and is not dirty until these are set.
        /// </summary>
        public string Error { get; set; } = "";
        public bool ColumnInfoIsDirty { get; set; } = false;
    }
}
