/*
 * Carries one detail line of a contract: its own key and the parent pkfContract, dates held as
 * strings, driver and goods text, two amount and unit pairs, and price, discount, fee and tax
 * figures. The numbers use mixed types: decimal amounts, long totalPrice and discountP, and double
 * fee and tax values. Code that combines them must convert explicitly.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Application.Common.Dtos.Weights
{

    public class ContractDetailDto
    {
        public int pkfContractDetail { get; set; }
        public int pkfContract { get; set; }

        public string payoffDate { get; set; }

        public string contractDate { get; set; }

        public int serial { get; set; }

        public string outPutNo { get; set; }

        public string driverTell { get; set; }

        public string driverName { get; set; }

        public string driverNationalCode { get; set; }

        public string goodName { get; set; }

        /// <summary>
        /// amount1/unitName1 and amount2/unitName2 are two separate amount and unit pairs, and
        /// nothing in this class links or converts one to the other.
        /// </summary>
        public decimal amount1 { get; set; }
        public string unitName1 { get; set; }
        public decimal amount2 { get; set; }
        public string unitName2 { get; set; }

        public string calBase { get; set; }

        public long totalPrice { get; set; }

        public int fkfCalBase { get; set; }

        public long discountP { get; set; }
        public double fee { get; set; }

        public double totalPriceVatTax { get; set; }
        public double vatTax { get; set; }

        public double totalPriceVatSide { get; set; }
        public double feeAgreement { get; set; }
    }
}
