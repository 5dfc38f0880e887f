/*
 * Represents a full treater record, covering identity, names in two languages, contact, credit,
 * accounting links and tax fields. It maps in both directions with the Treater entity through
 * AutoMapper. Many foreign-key ids appear beside a display string, for example FkfCity with city,
 * FkfPart with PartTitle, and FkfCreditType with creditType. Several properties differ only in
 * letter case or spelling, such as Name and name, Famil and famile, or IsActive and active, and
 * each one is a separate property.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using General.Entity;

namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public class TreaterDto : IMapFrom<Treater>
{
    /// <summary>
    /// Nullable, unlike pkfTreater, which is a plain int that defaults to 0.
    /// </summary>
    public int? Id { get;  set; }
    [System.Text.Json.Serialization.JsonIgnore] // same value as name below, whose JSON name it would take
    public string Name { get;  set; } = null;
    /// <summary>
    /// Famil is a nullable int and is separate from the string property famile.
    /// </summary>
    public int? Famil { get;  set; }
    public bool IsActive { get;  set; } 
    public string aliasName { get; set; }
    public int FkfTreaterType { get; set; }
    public string fullName { get; set; }
    public string fullNameEN { get; set; }
    public string category { get; set; }
    public string accessType { get; set; }
    public string title { get; set; }
    public int pkfTreater { get; set; }
    public string treaterCode { get; set; }
    /// <summary>
    /// This flag is a separate property from IsActive, and the two are not kept in sync by this
    /// class.
    /// </summary>
    public bool active { get; set; }
    public string memo { get; set; }
    public int type { get; set; }
    public int FkfTitle { get; set; }
    public string name { get; set; }
    public string famile { get; set; }
    public string company { get; set; }
    public string address { get; set; }
    public string tel { get; set; }
    public string mobile { get; set; }
    public string fax { get; set; }
    public string mail { get; set; }
    public string url { get; set; }
    public string manager { get; set; }
    /// <summary>
    /// Credit amounts here and in creditreturnCheque are held as long integers.
    /// </summary>
    public long credit { get; set; }
    public string reagent { get; set; }
    public int accYear { get; set; }
    public int FkfAccessType { get; set; }
    public int FkfTafzili { get; set; }
    public int FkfMoein { get; set; }
    public int FkfCategory { get; set; }
    public string treaterTypeAccounting { get; set; }
    /// <summary>
    /// dirtyDate and taxValidityDate are kept as strings, so no date parsing or format check
    /// happens in this class.
    /// </summary>
    public string dirtyDate { get; set; }
    public int FKFTreaterTypeAccounting { get; set; }
    public string zipCode { get; set; }
    public string economicCode { get; set; }
    public string mainOrderNO { get; set; }
    public string accName { get; set; }
    public string accCode { get; set; }
    public int FkfCategoryAcc { get; set; }
    public string markaz { get; set; }
    public int FkfMarkaz { get; set; }
    public string kindTafzili { get; set; }
    public int FkfCity { get; set; }
    public string city { get; set; }
    public bool mandatoryT2 { get; set; }
    public bool mandatoryT3 { get; set; }
    public string projectType { get; set; }
    public int FkfProjectType { get; set; }
    public string regNumber { get; set; }
    public long creditreturnCheque { get; set; }
    public bool pm { get; set; }
    public int FKFBankCredit { get; set; }
    public string bankCredit { get; set; }
    public int FkfCreditType { get; set; }
    public string creditType { get; set; }
    public int FKFKindTafzili { get; set; }
    public string taxValidityDate { get; set; }
    public string famileEN { get; set; }
    public string nameEN { get; set; }
    public string aliasNameEN { get; set; }
    public string identityCode { get; set; }
    public string teibaCode { get; set; }
    public int FkfPart { get; set; }
    public string PartTitle { get; set; }
    public string registrationNo { get; set; }
    public string messageMobile { get; set; }
    public string economicCodeOld { get; set; }
    public string typeLR { get; set; }
    public string taxIDContractWork { get; set; }

    /// <summary>
    /// Receives an AutoMapper Profile. CreateMap registers Treater to TreaterDto, and ReverseMap
    /// adds TreaterDto to Treater, so the same member pairing is used in both directions.
    /// </summary>
    public void Mapping(Profile profile)
    {
        profile.CreateMap<Treater, TreaterDto>().ReverseMap();
    }
}
