/*
 * Read shape of a store: its integer id, name, code and an owner string.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Stores
{
    public class StoreGetDto
    {
        public int pkfStore { get; set; }
        public string storeName { get; set; }
        public string storeCode { get; set; }
        public string owner { get; set; }
    }
}
