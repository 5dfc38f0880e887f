/*
 * Stock numbering query, joined with proforma data, for one accounting year. Search text and store
 * are optional, and the zero flag defaults to false.
 */
using System.Threading.Tasks;

using CrmWebApi.Application.Common.Dtos.SalStoreHouse;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IStockStoreHouseNumberingDapperRepository
{
    Task<List<GetStockStoreHouseNumberingWithProformaDto>> GetStockStoreHouseNumberingWithProforma(
        string? strSearch, int? FkfStore, int accYear, bool zero = false);

}
