/*
 * Holds one sale contract header: its links, terms, address, driver and car data, currency, VAT,
 * conditions, memo, and creator, editor and final stamps. Its lines are reached through
 * SalContractDetails. All dates are held as strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A sale contract (invoice, table salcontract): the stored columns of SalContractDto. Made from a store-house
/// issue (FkfStoreHouse) for a proforma (FkfProforma). Dates are Persian strings; PayoffDate is the due date.
/// </summary>
public class SalContract
{
    [Key]
    public int PkfContract { get; set; }
    /// <summary>
    /// UidContract is a nullable Guid that sits beside the int key.
    /// </summary>
    public Guid? UidContract { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    /// <summary>
    /// Every link to another row, apart from the key, is a nullable int, so a contract may lack any
    /// of them.
    /// </summary>
    public int? FkfContractType { get; set; }
    public int? FkfProforma { get; set; }
    public int? FkfStoreHouse { get; set; }
    public int? FkfTreater { get; set; }
    public int? FkfProject { get; set; }
    public int? FkfStore { get; set; }
    public int? FkfSeller { get; set; }
    public int? FkfPorterage { get; set; }
    public int? FkfCurrency { get; set; }
    public int? FkfStatus { get; set; }
    public string? ContractNo { get; set; }
    public string? ContractDate { get; set; }
    public string? PayoffDate { get; set; }
    public string? WeightDate { get; set; }
    /// <summary>
    /// Usance is a non-null int, so it is zero on a new object.
    /// </summary>
    public int Usance { get; set; }
    public string? TreaterAddress { get; set; }
    public long? AddressNo { get; set; }
    public string? StoreNo { get; set; }
    public string? OutPutNo { get; set; }
    public string? OutPutNoDate { get; set; }
    public string? PlaqueNo { get; set; }
    public string? DriverName { get; set; }
    public string? DriverTell { get; set; }
    public string? DriverNationalCode { get; set; }
    public string? NoCar { get; set; }
    /// <summary>
    /// FeeCurrency is a double, while Vat is a nullable long.
    /// </summary>
    public double FeeCurrency { get; set; }
    public long? Vat { get; set; }
    public string? GetCondition { get; set; }
    public string? PayCondition { get; set; }
    /// <summary>
    /// HasCut, CutFinanceCondition and ExitFinanceCondition are nullable bools.
    /// </summary>
    public bool? HasCut { get; set; }
    public bool? CutFinanceCondition { get; set; }
    public bool? ExitFinanceCondition { get; set; }
    public string? Memo { get; set; }
    /// <summary>
    /// The creator, editor and final stamps each pair a nullable user key with a date string.
    /// </summary>
    public int? FkfCreateUser { get; set; }
    public string? CreateDate { get; set; }
    public int? FkfEditUser { get; set; }
    public string? EditDate { get; set; }
    public int? FkfFinalUser { get; set; }
    public string? FinalDate { get; set; }

    /// <summary>
    /// EF Core fills SalContractDetails from the SalContractDetail rows whose FkfContract equals
    /// PkfContract; the collection starts as an empty list.
    /// </summary>
    [ForeignKey(nameof(SalContractDetail.FkfContract))]
    public virtual ICollection<SalContractDetail> SalContractDetails { get; set; } = new List<SalContractDetail>();
}
