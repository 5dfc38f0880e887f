/*
 * Builds one raw SQL filter string from a list of Filters.
 */
using CrmWebApi.Application.Common.Dtos.Base;

namespace CrmWebApi.Application.Common.Interfaces.Services.Public;

public interface IFilterService
{
    string CreateFilterRawSql(List<Filters> filters);
}
