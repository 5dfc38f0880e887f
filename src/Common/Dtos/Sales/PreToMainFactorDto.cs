/*
 * Carries a contract-style header with detail rows, store and employee ids, and the workflow
 * fields fkfLevel, fkfActivity and fkfExecuter. ContractDetails has no initializer, so it stays
 * null until set.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class PreToMainFactorDto
    {

        public int fkfTreater { get; set; }
        public string payoffDate { get; set; }
        public bool weight { get; set; }
        /// <summary>
        /// Computed, not stored: it returns vatTax plus vatSide, with each null taken as 0. It is
        /// never null although declared double?. For example, vatTax 9 and vatSide null give 9.
        /// With no setter, binding cannot assign it.
        /// </summary>
        public double? vat {
            get
            {
                return (vatTax ?? 0) + (vatSide ?? 0);
            }
                }
        public int usance { get; set; }
        public string treaterAddress { get; set; }
        public string memo { get; set; }
        public string contractDate { get; set; }
        public int CostCenter { get; set; }
        public string getCondition { get; set; }
        public int fkfProject { get; set; }
        public List<ContractDetailsDto> ContractDetails { get; set; }
        public int fkfStore { get; set; }
        public int? pkfEmployee { get; set; }
        public double? vatTax { get; set; }
        public double? vatSide { get; set; }
        public bool? isDeleted { get; set; }
        public int Id { get; set; }
        public int? fkfLevel { get; set; }
        public int? fkfActivity { get; set; }
        public int? fkfExecuter { get; set; }
        public int fkfTreaterTafzili2 { get; set; }

    }
}
