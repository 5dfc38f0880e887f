/*
 * Entity for a proforma header; its lines hang off it through SalProformaDetails and the
 * FkfProforma key on each SalProformaDetail. Most foreign keys are nullable ints, but FkfStatus,
 * FkfProformaType and FkfCreateUser must hold a value in every row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Proforma header (table salproforma). The code also names it Sale.Entity.SalProforma.
/// FkfStore and FkfGoods are the header columns that IProformaService.SelectAll filters on.
/// </summary>
public class SalProforma
{
    [Key]
    public int pkfProforma { get; set; }
    /// <summary>
    /// An optional Guid kept beside the int key; nothing here generates it.
    /// </summary>
    public Guid? uidPerforma { get; set; }
    public int FkfStatus { get; set; }
    public int FkfProformaType { get; set; }
    public int? FkfSeller { get; set; }
    public int? FkfContact { get; set; }
    public int? FkfProject { get; set; }
    public int? FkfStore { get; set; }
    public int? FkfGoods { get; set; }
    public int? FkfMarkaz { get; set; }
    public int? FkfCurrency { get; set; }
    public int? FkfCRMDailyPrice { get; set; }
    public int? FkfWorkflowInstance { get; set; }
    public int? FkfTreaterMoein { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    /// <summary>
    /// Dates here are kept as text, so comparing or sorting them compares characters, not calendar
    /// values.
    /// </summary>
    public string? ProformaDate { get; set; }
    public string? PayoffDate { get; set; }
    public int Usance { get; set; }
    /// <summary>
    /// weight is a required flag, unlike the nullable flags below, so a new header gets false
    /// unless it is set.
    /// </summary>
    public bool weight { get; set; }
    public long Vat { get; set; }
    public decimal RialRate { get; set; }
    public long? AddressNo { get; set; }
    public string? Address { get; set; }
    public string? Garanti { get; set; }
    public string? Memo { get; set; }
    public string? Banks { get; set; }
    public string? GetCondition { get; set; }
    public string? PayCondition { get; set; }
    public bool IsLegal { get; set; }
    public int? DeliveryMethodBaseInfo { get; set; }
    public bool? HasCut { get; set; }
    public bool? CutFinanceCondition { get; set; }
    public bool? ExitFinanceCondition { get; set; }
    public bool? IsDirty { get; set; }
    public int FkfCreateUser { get; set; }
    public string? CreateDate { get; set; }
    public int? FkfEditUser { get; set; }
    public string? editDate { get; set; }

    /// <summary>
    /// InverseProperty pairs this list with SalProformaDetail.SalProforma, so EF treats both as one
    /// relationship keyed by FkfProforma. Starting with an empty list means a new header never has
    /// a null collection.
    /// </summary>
    [InverseProperty(nameof(SalProformaDetail.SalProforma))]
    public virtual ICollection<SalProformaDetail> SalProformaDetails { get; set; } = new List<SalProformaDetail>();
}
