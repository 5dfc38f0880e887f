/*
 * One line of a pay request, naming its header by FkfCrmPayRequest, with pay type, price, bank and
 * cheque data, receiver details, and creator and editor stamps.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CrmPayRequestDetail
{
    [Key]
    public int PkfCrmPayRequestDetail { get; set; }

    public int FkfCrmPayRequest { get; set; }

    public int? FkfCrmPayType { get; set; }

    public string? Description { get; set; }

    public long? Price { get; set; }

    public int? FkfBankTreater { get; set; }

    public int? FkfMoein { get; set; }

    public string? PayDate { get; set; }

    public string? SerialDate { get; set; }

    public string? SerialNo { get; set; }

    public string? NationalCode_EconomicCode { get; set; }

    public string? TreasuryDescription { get; set; }

    public string? ReceiverName { get; set; }

    public Guid UID { get; set; }

    /// <summary>
    /// Nullable links by name to a CasGetPay header and one of its detail lines; null when no link
    /// is set.
    /// </summary>
    public int? FkfGetPay { get; set; }

    public int? FkfGetPayDetail { get; set; }

    public int FkfContactCreator { get; set; }

    public string? CreateDate { get; set; }

    public DateTime CreateDateM { get; set; }

    /// <summary>
    /// The editor fields are nullable, unlike the creator fields above them.
    /// </summary>
    public int? FkfContactEditor { get; set; }

    public string? EditDate { get; set; }

    public DateTime? EditDateM { get; set; }
}
