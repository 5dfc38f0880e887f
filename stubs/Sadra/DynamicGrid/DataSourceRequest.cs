// Stand-in for the Sadra.DynamicGrid grid library (an outside library that cannot be had here):
// the request a grid sends (sort, filter, group, aggregate, paging) and the result it gets back.
using System.Collections;

namespace Sadra.DynamicGrid;

public class DataSourceRequest
{
    public int Take { get; set; }
    public int Skip { get; set; }
    public IEnumerable<Sort>? Sort { get; set; }
    public Filter? Filter { get; set; }
    public IEnumerable<Group>? Group { get; set; }
    public IEnumerable<Aggregator>? Aggregate { get; set; }
}

public class Sort
{
    public string Field { get; set; }
    public string Dir { get; set; }
}

public class Filter
{
    public string? Field { get; set; }
    public string? Operator { get; set; }
    public object? Value { get; set; }
    public string? Logic { get; set; }
    public IEnumerable<Filter>? Filters { get; set; }
}

public class Group : Sort
{
    public IEnumerable<Aggregator>? Aggregates { get; set; }
}

public class Aggregator
{
    public string Field { get; set; }
    public string Aggregate { get; set; }
}

public class DataSourceResult
{
    public IEnumerable? Data { get; set; }
    public int Total { get; set; }
    public object? Aggregates { get; set; }
}

/// <summary>One group of a grouped result: its items are rows, or the groups of the next level.</summary>
public class GroupResult
{
    public string Field { get; set; }
    public object? Value { get; set; }
    public bool HasSubgroups { get; set; }
    public IEnumerable Items { get; set; }
    public object? Aggregates { get; set; }
}
