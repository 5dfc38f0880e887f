/*
 * Short store projection mapped from the SalStore entity, with key, code, name and optional
 * tafzili and store-type keys.
 */
namespace CrmWebApi.Application.Common.Dtos.SalStores;

public class SalStoreGetShortDto : IMapFrom<CrmWebApi.Domain.Entities.SalStore>
{
    public int PkfStore { get; set; }
    public string StoreCode { get; set; }
    public string StoreName { get; set; }
    public int? FkfTafzili { get; set; }
    public int? FkfStoreType { get; set; }
}
