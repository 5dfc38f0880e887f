/*
 * Pay request detail fields: parent request, pay type, bank and account keys, amount, dates,
 * serial and the national or economic code. Every field is nullable.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.CrmPayRequests;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.CrmPayRequests
{
    public class CrmPayRequestDetailBase
    {
        public int? FkfCrmPayRequest { get; set; }
        public int? FkfCrmPayType { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// A long, not an int, so amounts above int.MaxValue (2,147,483,647) still fit.
        /// </summary>
        public long? Price { get; set; }
        public int? FkfBankTreater { get; set; }
        public int? FkfMoein { get; set; }
        /// <summary>
        /// Dates are held as strings, not DateTime.
        /// </summary>
        public string? PayDate { get; set; }
        public string? SerialDate { get; set; }
        public string? SerialNo { get; set; }
        public string? NationalCode_EconomicCode { get; set; }
    }
}
