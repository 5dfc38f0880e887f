// Stand-in for the Sadra.DynamicGrid grid library (an outside library that cannot be had here):
// sorting, filtering, paging, grouping and aggregates of a DataSourceRequest over an IQueryable.
namespace Sadra.DynamicGrid;

public static class QueryableExtensions
{
    public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> queryable, DataSourceRequest request)
        => throw new NotSupportedException("Report grids");

    public static IQueryable<T> ToFilterResult<T>(this IQueryable<T> queryable, IEnumerable<Sort>? sort, Filter? filter)
        => throw new NotSupportedException("Report grids");
}
