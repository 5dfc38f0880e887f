/*
 * Inputs for a proforma line calculation. A shared base holds the year, two quantities, the good
 * id, calcBase (default 1) and isLegal (default true). Three subclasses add fee, agreed-fee and
 * discount fields.
 */
namespace CrmWebApi.Infrastructure.Helpers
{
    public class ProformaCalcInputBaseInputDto
    {
        /// <summary>
        /// accYear is a public field that is also reached through GetAccYear and SetAccYear.
        /// </summary>
        public int accYear;
        public decimal amount1 { get; set; }
        public decimal amount2 { get; set; }
        public long fkfGood { get; set; }
        public int calcBase { get; set; }=1;
        public bool isLegal { get; set; }=true;

        public int GetAccYear()
        {
            return accYear;
        }

        public void SetAccYear(int value)
        {
            accYear = value;
        }

    }
    public class ProformaCalcInputDto : ProformaCalcInputBaseInputDto
    {
        public decimal fee { get; set; }
        public decimal feeAgreement { get; set; }
        public decimal discountPercent { get; set; }
        public long discountP { get; set; }
    }

    public class ProformaCalcInputByFeeDto : ProformaCalcInputBaseInputDto
    {
        public decimal fee { get; set; }

        public decimal discountPercent { get; set; }

        /// <summary>
        /// Spelled discountp here but discountP in ProformaCalcInputDto, so code that reads one by
        /// its exact name will not find the other.
        /// </summary>
        public long discountp { get; set; }
    }


    public class ProformaCalcInputByFeeAgreementDto : ProformaCalcInputBaseInputDto
    {


        public decimal feeAgreement { get; set; }

    }
}
