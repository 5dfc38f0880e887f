using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A store (warehouse) of one accounting year (table salstore). The code also names it
/// Sale.Entity.Store.
/// </summary>
public class SalStore
{
    [Key]
    public int PkfStore { get; set; }
    public string? StoreCode { get; set; }
    public string? StoreName { get; set; }
    public int? FkfTafzili { get; set; }
    public int? FkfStoreType { get; set; }
    public int AccYear { get; set; }
}
