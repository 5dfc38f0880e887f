using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A store-house document (table salstorehouse): a receipt into the store (FkfType 1) or an issue out of it
/// (FkfType 2), for a customer and project; an issue made for a proforma becomes a contract (FkfContract).
/// </summary>
public class SalStoreHouse
{
    [Key]
    public int PkfStoreHouse { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    public int FkfType { get; set; }
    public int FkfStatus { get; set; }
    public string? StoreHouseDate { get; set; }
    public int FkfStore { get; set; }
    public int? FkfTreater { get; set; }
    public int? FkfProject { get; set; }
    public int? FkfProforma { get; set; }
    public int? FkfContract { get; set; }
    public int? FkfPorterage { get; set; }
    public string? OutPutNo { get; set; }
    public string? PlaqueNo { get; set; }
    public string? DriverName { get; set; }
    public string? DriverTell { get; set; }
    public string? DriverNationalCode { get; set; }
    public string? Memo { get; set; }
    public int FkfCreateUser { get; set; }
    public string? CreateDate { get; set; }

    [ForeignKey(nameof(SalStoreHouseDetail.FkfStoreHouse))]
    public virtual ICollection<SalStoreHouseDetail> SalStoreHouseDetails { get; set; } = new List<SalStoreHouseDetail>();
}
