/*
 * An inquiry request header that holds two sets of terms side by side, in plain fields and in
 * fields with the Supplier suffix, such as PayoffDate and PayoffDateSupplier or IsLegal and
 * IsLegalSupplier, plus workflow, proforma and audit stamps.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CrmRequestInquiry
{
    [Key]
    public int PkfCrmRequestInquiry { get; set; }

    public int AccYear { get; set; }

    public int Serial { get; set; }

    public int FkfStatus { get; set; }

    public int? FkfContact { get; set; }

    public int? FkfProject { get; set; }

    public int FkfStore { get; set; }

    public int FkfTreaterSupplier { get; set; }

    public string? PayoffDate { get; set; }

    public string? PayoffDateSupplier { get; set; }

    public bool IsLegal { get; set; }

    public bool IsLegalSupplier { get; set; }

    public string? Memo { get; set; }

    public string? MemoSupplier { get; set; }

    public string? Address { get; set; }

    /// <summary>
    /// Usance and UsanceSupplier are non-null ints, so they are zero on a new object.
    /// </summary>
    public int Usance { get; set; }

    public int UsanceSupplier { get; set; }

    public int? DeliveryMethodBaseInfo { get; set; }

    public bool Weight { get; set; }

    public bool WeightSupplier { get; set; }

    public string? CrmRequestInquiryDate { get; set; }

    /// <summary>
    /// workflowDefinitionId is a required int, while FkfWorkflowInstance is nullable.
    /// </summary>
    public int workflowDefinitionId { get; set; }

    public int? FkfWorkflowInstance { get; set; }

    public int? FkfProforma { get; set; }

    public int FkfCreateUser { get; set; }

    public string? CreateDate { get; set; }

    /// <summary>
    /// Unlike CrmRequestGood and CrmPayRequest, the creation DateTime here is nullable.
    /// </summary>
    public DateTime? CreateDateM { get; set; }

    public int? FkfEditUser { get; set; }

    public string? EditDate { get; set; }

    public DateTime? EditDateM { get; set; }

    /// <summary>
    /// EF Core maps Details through CrmRequestInquiryDetail.FkfCrmRequestInquiry; the collection
    /// starts as an empty list.
    /// </summary>
    [ForeignKey(nameof(CrmRequestInquiryDetail.FkfCrmRequestInquiry))]
    public virtual ICollection<CrmRequestInquiryDetail> Details { get; set; } = new List<CrmRequestInquiryDetail>();
}
