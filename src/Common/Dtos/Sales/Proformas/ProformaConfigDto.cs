/*
 * Gathers a proforma header, including contact, seller, currency, store and workflow values, with
 * its detail rows as ProformaDetailConfigDto items. ProformaCreateWithPayDetailsDto uses it as the
 * proforma half of a payload that also carries payment details.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaConfigDto
    {

        /// <summary>
        /// Backing value reached only through GetFkfWorkflowInstance and SetFkfWorkflowInstance. It
        /// is separate from the public FkfWorkflowInstance property below, so setting one leaves
        /// the other unchanged.
        /// </summary>
        private int fkfWorkflowInstance;

        public int GetFkfWorkflowInstance() { return fkfWorkflowInstance; }


        public void SetFkfWorkflowInstance(int value) { fkfWorkflowInstance = value; }
        public int pkfProforma { get; set; }
        public int fkfCrmDailyPrice { get; set; }
        public string proformaDate { get; set; }
        public int fkfProject { get; set; }
        public string project { get; set; }
        public int? fkfMarkaz { get; set; }
        public int fkfContact { get; set; }
        public int fkfStatus { get; set; }
        public int fkfSeller { get; set; }
        public string payoffDate { get; set; }
        public decimal vat { get; set; }
        public string garanti { get; set; }
        public int serial { get; set; }
        public string memo { get; set; }
        public string banks { get; set; }
        public string address { get; set; }
        public string getCondition { get; set; }
        public string payCondition { get; set; }
        public int? fkfCurrency { get; set; }
        public double? rialRate { get; set; }
        public string usance { get; set; }
        public long? addressNo { get; set; }
        public int accYear { get; set; }
        public int pkfContactAdmin { get; set; }
        public int? workflowDefinitionId { get; set; }
        public int fkfStore { get; set; }
        public bool isLegal { get; set; }
        public int pkfEmployee { get; set; }
        public string contactName { get; set; }
        public int UserId { get; set; }
        public bool weight { get; set; }
        public int deliveryMethodBaseInfo { get; set; }
        public int FkfWorkflowInstance { get; set; }

        /// <summary>
        /// These three flags are nullable, so null (not supplied) stays distinct from false.
        /// </summary>
        public bool? HasCut { get; set; }
        public bool? CutFinanceCondition { get; set; }
        public bool? ExitFinanceCondition { get; set; }

        /// <summary>
        /// Detail rows start as an empty list and are never null unless reassigned.
        /// </summary>
        public List<ProformaDetailConfigDto> proformaDetail { get; set; } = new List<ProformaDetailConfigDto>();
    }
}
