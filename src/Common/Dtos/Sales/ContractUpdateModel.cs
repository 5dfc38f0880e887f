/*
 * Carries the values of a contract update as settable properties with no behaviour, together with
 * its detail rows. Dates such as payoffDate and contractDate are held as strings, so this type
 * neither parses nor checks their format.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class ContractUpdateModel
    {
        public int pkfContract { get; set; }
        public int fkfTreater { get; set; }
        public string payoffDate { get; set; }
        public bool weight { get; set; }
        public long? vat { get; set; }
        public int usance { get; set; }
        public string treaterAddress { get; set; }
        public string memo { get; set; }
        public string contractDate { get; set; }
        public int CostCenter { get; set; }
        public int TreaterOfficial { get; set; }
        public string getCondition { get; set; }
        public int fkfProject { get; set; }
        public int fkfStore { get; set; }
        public int? pkfEmployee { get; set; }
        public double? vatTax { get; set; }
        public double? vatSide { get; set; }
        public bool? isDeleted { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so code that adds or iterates rows needs no
        /// null check unless the property is assigned null.
        /// </summary>
        public List<ContractDetailsDto> ContractDetails { get; set; } = new List<ContractDetailsDto>();
    }
}
