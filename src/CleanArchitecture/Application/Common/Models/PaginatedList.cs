/*
 * One page of results with its page number and totals.
 */
namespace CleanArchitecture.Application.Common.Models;

public class PaginatedList<T>
{
    public PaginatedList(List<T> items, int count, int pageNumber, int pageSize)
    {
        Items = items;
        TotalCount = count;
        PageNumber = pageNumber;
        // Pages round up: 25 rows at size 10 give 3. A size of zero or less gives 0 instead of
        // dividing by zero.
        TotalPages = pageSize > 0 ? (int)Math.Ceiling(count / (double)pageSize) : 0;
    }

    public List<T> Items { get; }
    public int PageNumber { get; }
    public int TotalPages { get; }
    public int TotalCount { get; }
}
