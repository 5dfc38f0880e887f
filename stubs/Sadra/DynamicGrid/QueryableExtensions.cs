// Stand-in for the Sadra.DynamicGrid grid library (an outside library that cannot be had here):
// sorting, filtering, paging, grouping and aggregates of a DataSourceRequest over an IQueryable,
// handed on to System.Linq.Dynamic.Core. Rows without properties of their own (Dapper rows, ExpandoObject,
// dictionaries) are first copied into a runtime class with one property a column.
using System.Collections;
using System.Linq.Dynamic.Core;
using System.Text.Json;

namespace Sadra.DynamicGrid;

public static class QueryableExtensions
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> queryable, DataSourceRequest request)
    {
        var rows = Typed(queryable);
        if (!rows.Any())
            return new DataSourceResult { Data = Array.Empty<object>() };
        rows = Filtered(rows, request.Filter);
        var groups = request.Group?.ToList() ?? [];
        var result = new DataSourceResult { Total = rows.Count(), Aggregates = Aggregates(rows, request.Aggregate) };
        rows = Sorted(rows, groups.Cast<Sort>().Concat(request.Sort ?? []));
        if (request.Skip > 0)
            rows = rows.Skip(request.Skip);
        if (request.Take > 0)
            rows = rows.Take(request.Take);
        result.Data = groups.Count > 0 ? Grouped(rows, groups) : rows.ToDynamicList();
        return result;
    }

    public static IQueryable<T> ToFilterResult<T>(this IQueryable<T> queryable, IEnumerable<Sort>? sort, Filter? filter)
        => Sorted(Filtered(Typed(queryable), filter), sort ?? []).Cast<T>();

    private static IQueryable Typed<T>(IQueryable<T> queryable)
    {
        if (typeof(T) != typeof(object) && !typeof(IDictionary<string, object>).IsAssignableFrom(typeof(T)))
            return queryable;
        var rows = queryable.AsEnumerable().Select(r => r as IDictionary<string, object?> ?? (IDictionary<string, object?>)r!).ToList();
        var columns = rows.SelectMany(r => r).GroupBy(c => c.Key, StringComparer.OrdinalIgnoreCase)
            .Select(c => new DynamicProperty(c.Key, ColumnType(c.Select(v => v.Value).FirstOrDefault(v => v is not null)))).ToList();
        var type = DynamicClassFactory.CreateType(columns, false);
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type))!;
        foreach (var row in rows)
        {
            var item = (DynamicClass)Activator.CreateInstance(type)!;
            foreach (var column in columns)
                item.SetDynamicPropertyValue(column.Name, row.TryGetValue(column.Name, out var value) ? value : null);
            list.Add(item);
        }
        return list.AsQueryable();
    }

    private static Type ColumnType(object? value) => value switch
    {
        null => typeof(string),
        ValueType => typeof(Nullable<>).MakeGenericType(value.GetType()),
        _ => value.GetType()
    };

    private static IQueryable Filtered(IQueryable rows, Filter? filter)
    {
        if (filter is null)
            return rows;
        var values = new List<object?>();
        var predicate = Predicate(rows.ElementType, filter, values);
        return predicate.Length == 0 ? rows : rows.Where(predicate, values.ToArray());
    }

    private static string Predicate(Type row, Filter filter, List<object?> values)
    {
        if (filter.Filters?.Any() == true)
        {
            var parts = filter.Filters.Select(f => Predicate(row, f, values)).Where(p => p.Length > 0).Select(p => $"({p})");
            return string.Join(filter.Logic?.ToLower() == "or" ? " or " : " and ", parts);
        }
        if (string.IsNullOrEmpty(filter.Field))
            return "";
        var property = row.GetProperties().FirstOrDefault(p => p.Name.Equals(filter.Field, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"Unknown field {filter.Field}");
        var (field, type) = (property.Name, property.PropertyType);
        var index = values.Count;
        values.Add(filter.Value switch
        {
            JsonElement json => json.Deserialize(type, Json),
            null => null,
            var value => Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type)
        });
        return filter.Operator?.ToLower() switch
        {
            "neq" => $"{field} != @{index}",
            "lt" => $"{field} < @{index}",
            "lte" => $"{field} <= @{index}",
            "gt" => $"{field} > @{index}",
            "gte" => $"{field} >= @{index}",
            "startswith" => $"{field} != null && {field}.StartsWith(@{index})",
            "endswith" => $"{field} != null && {field}.EndsWith(@{index})",
            "contains" => $"{field} != null && {field}.Contains(@{index})",
            "doesnotcontain" => $"{field} == null || !{field}.Contains(@{index})",
            "isnull" => $"{field} == null",
            "isnotnull" => $"{field} != null",
            "isempty" => $"{field} == \"\"",
            "isnotempty" => $"{field} != \"\"",
            _ => $"{field} == @{index}"
        };
    }

    private static IQueryable Sorted(IQueryable rows, IEnumerable<Sort> sort)
    {
        var ordering = string.Join(", ", sort.Where(s => !string.IsNullOrEmpty(s.Field))
            .Select(s => $"{s.Field} {(s.Dir?.ToLower() == "desc" ? "descending" : "ascending")}"));
        return ordering.Length == 0 ? rows : rows.OrderBy(ordering);
    }

    private static Dictionary<string, Dictionary<string, object?>>? Aggregates(IQueryable rows, IEnumerable<Aggregator>? aggregates)
    {
        if (aggregates is null)
            return null;
        var result = new Dictionary<string, Dictionary<string, object?>>();
        foreach (var aggregate in aggregates)
        {
            var function = aggregate.Aggregate.ToLower();
            var any = rows.Any();
            result.TryAdd(aggregate.Field, []);
            result[aggregate.Field][function] = function switch
            {
                "count" => rows.Count(),
                "sum" => rows.Sum(aggregate.Field),
                "average" => any ? rows.Average(aggregate.Field) : null,
                "min" => any ? rows.Min(aggregate.Field) : null,
                "max" => any ? rows.Max(aggregate.Field) : null,
                _ => throw new ArgumentException($"Unknown aggregate {aggregate.Aggregate}")
            };
        }
        return result;
    }

    /// <summary>The rows of one level in groups: field, value, items (or subgroups) and the group's aggregates.</summary>
    private static List<GroupResult> Grouped(IQueryable rows, List<Group> groups)
    {
        var group = groups[0];
        var key = DynamicExpressionParser.ParseLambda(rows.ElementType, null, group.Field).Compile();
        return rows.Cast<object>().ToList().GroupBy(r => key.DynamicInvoke(r)).Select(g =>
        {
            var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(rows.ElementType))!;
            foreach (var item in g)
                items.Add(item);
            return new GroupResult
            {
                Field = group.Field,
                Value = g.Key,
                HasSubgroups = groups.Count > 1,
                Items = groups.Count > 1 ? Grouped(items.AsQueryable(), groups[1..]) : items,
                Aggregates = Aggregates(items.AsQueryable(), group.Aggregates)
            };
        }).ToList();
    }
}
