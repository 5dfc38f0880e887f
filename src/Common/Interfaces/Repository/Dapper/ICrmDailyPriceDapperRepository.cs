/*
 * Dapper repository for daily prices that adds a lookup returning one CRMDailyPriceByIdQueryDto
 * for a given id.
 */
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface ICrmDailyPriceDapperRepository : IDapperRepository<CRMDailyPriceByIdQueryDto>
{
    Task<CRMDailyPriceByIdQueryDto> GetCRMDailyPriceByIdAsync(int id);
}
