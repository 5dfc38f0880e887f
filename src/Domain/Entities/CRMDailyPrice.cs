/*
 * Maps a daily price list header with its serial, version, validity window, accounting year and
 * create and edit stamps, and owns its detail lines.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Header of a daily price list (table crmdailyprice). Dates are Persian strings ("1403/01/15"),
/// times "HH:mm".
/// </summary>
public class CRMDailyPrice
{
    [Key]
    public int PkfCRMDailyPrice { get; set; }
    public int Serial { get; set; }
    public string? Version { get; set; }
    public string? ValidityFromDate { get; set; }
    public string? ValidityFromTime { get; set; }
    public string? ValidityToDate { get; set; }
    public string? ValidityToTime { get; set; }
    public int AccYear { get; set; }
    public int CreateUser { get; set; }
    public string? CreateDate { get; set; }
    public string? CreateTime { get; set; }
    /// <summary>
    /// The edit user is nullable and the edit date and time are plain strings, unlike the required
    /// CreateUser.
    /// </summary>
    public int? EditUser { get; set; }
    public string? EditDate { get; set; }
    public string? EditTime { get; set; }

    /// <summary>
    /// The ForeignKey attribute on the collection names the detail's FkfCrmDailyPrice column. EF
    /// therefore joins lines to this header on it, without CRMDailyPriceDetail needing a navigation
    /// back. The list starts empty.
    /// </summary>
    [ForeignKey(nameof(CRMDailyPriceDetail.FkfCrmDailyPrice))]
    public virtual ICollection<CRMDailyPriceDetail> CRMDailyPriceDetails { get; set; } = new List<CRMDailyPriceDetail>();
}
