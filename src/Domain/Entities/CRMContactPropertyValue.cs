/*
 * Stores one contact's value for one property, with a memo and adder and editor stamps. It has two
 * factories: Create builds a new row, and Update builds a complete row for an existing key. Both
 * navigations are nullable, since both foreign keys are nullable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

public class CRMContactPropertyValue
{
    [Key]
    public int PKFPropertyValue { get; set; }

    /// <summary>
    /// The contact (CRMContact.PkfContact) that owns the value.
    /// </summary>
    public int? FkfCustomer { get; set; }

    public int? FkfProperty { get; set; }

    public string? UserValue { get; set; }

    public string? Memo { get; set; }

    public string? FldAdder { get; set; }

    public DateTime? FldAddDate { get; set; }

    public string? FldEditor { get; set; }

    public DateTime? FldEditDate { get; set; }

    [ForeignKey(nameof(FkfProperty))]
    public virtual CRMContactProperty? CRMContactProperty { get; set; }

    [ForeignKey(nameof(FkfCustomer))]
    public virtual CRMContact? CRMContact { get; set; }

    /// <summary>
    /// Create leaves PKFPropertyValue at its default and the editor fields null. It stamps the
    /// adder and the local time from DateTime.Now.
    /// </summary>
    public static CRMContactPropertyValue Create(int fkfCustomer, int fkfProperty, string? userValue, string? memo = null, string? createdUserId = null)
        => new()
        {
            FkfCustomer = fkfCustomer,
            FkfProperty = fkfProperty,
            UserValue = userValue,
            Memo = memo,
            FldAdder = createdUserId,
            FldAddDate = DateTime.Now
        };

    /// <summary>
    /// Builds the full row of an existing value (key pkfPropertyValue) for IRepository.Update.
    /// </summary>
    public static CRMContactPropertyValue Update(int pkfPropertyValue, int fkfCustomer, int fkfProperty, string? userValue, string? memo, string? userId)
        => new()
        {
            PKFPropertyValue = pkfPropertyValue,
            FkfCustomer = fkfCustomer,
            FkfProperty = fkfProperty,
            UserValue = userValue,
            Memo = memo,
            FldEditor = userId,
            FldEditDate = DateTime.Now
        };
}
