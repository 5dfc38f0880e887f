/*
 * Contract header: key, weight, payoff and contract dates as strings, driver fields, and its list
 * of ContractDetailDto lines.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Weights
{


    public class ContractDto
    {
        public int pkfContract { get; set; }
        public string weightDate { get; set; }
        public string payoffDate { get; set; }

        public string contractDate { get; set; }

        public string outPutNo { get; set; }

        public string driverTell { get; set; }

        public string driverName { get; set; }

        public string driverNationalCode { get; set; }


        /// <summary>
        /// Starts as an empty list, so a contract with no lines reads as empty rather than null,
        /// and callers can Add without a null check.
        /// </summary>
        public List<ContractDetailDto> contractDetail { get; set; } = new();       //جزئیات
    }


}
