/*
 * Collects the input for creating a treater. It takes numeric ids for title, category, account
 * type, tafzili kind, moein, year, accounting type, city and part, plus text fields for names,
 * contact, identity and tax data.
 */
namespace CrmWebApi.Application.Common.Dtos.GenTreaters
{
    public class TreaterCreateDto
    {
        /// <summary>
        /// These ids are non-nullable ints, so any id that is not supplied reads as 0 rather than
        /// null.
        /// </summary>
        public int TitleId { get; set; }
        public int CategoryId { get; set; }
        public int AccountTypeId { get; set; }
        public int AccKindTafziliId { get; set; }
        public int MoeinId { get; set; }
        public int AccYear { get; set; }
        public int TreaterTypeAccountingId { get; set; }
        public int CityId  { get; set; }
        public int PartId  { get; set; }
        /// <summary>
        /// Every string field is explicitly initialized to null, so an omitted field stays null
        /// instead of becoming an empty string.
        /// </summary>
        public string Code { get; set; } = null;
        public string Name { get; set; } = null;
        public string NameEN { get; set; } = null;
        public string Famile { get; set; } = null;
        public string FamileEN { get; set; } = null;
        public string AliasName { get; set; } = null;
        public string ZipCode { get; set; } = null;
        public string RegNumber { get; set; } = null;
        public string Manager { get; set; } = null;
        public string Tel { get; set; } = null;
        public string Mobile { get; set; } = null;
        public string Fax { get; set; } = null;
        public string Mail { get; set; } = null;
        public string Url { get; set; } = null;
        public string Reagent { get; set; } = null;
        public string IdentityCode  { get; set; } = null;
        public string BranchCodeBuySale  { get; set; } = null;
        public string MessageMobile  { get; set; } = null;
        public string EconomicCode  { get; set; } = null;
        public string RegistrationNo  { get; set; } = null;
        public string Address { get; set; } = null;
        public string Description { get; set; } = null;
        /// <summary>
        /// PkfContact and WorkflowInstanceId are also plain ints that default to 0 when unset.
        /// </summary>
        public int PkfContact { get; set; }
        public int WorkflowInstanceId { get; set; }
        /// <summary>
        /// These two flags default to false and share their names with the mandatoryT2 and
        /// mandatoryT3 properties of TreaterDto.
        /// </summary>
        public bool mandatoryT2 { get; set; }
        public bool mandatoryT3 { get; set; }
    }

}
