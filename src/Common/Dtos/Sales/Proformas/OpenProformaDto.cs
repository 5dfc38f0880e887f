/*
 * Summarizes one proforma by id, serial and string date, with two double totals, totalpriceFinal
 * and sumAmount1.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class OpenProformaDto
    {
        public int pkfProforma { get; set; }
        public int serial { get; set; }
        public string proformaDate { get; set; }

        public double totalpriceFinal { get; set; }

        public double sumAmount1 { get; set; }



    }
}
