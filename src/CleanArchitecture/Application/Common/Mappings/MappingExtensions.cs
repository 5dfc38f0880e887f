/*
 * Query helpers over AutoMapper and EF Core: projecting a query straight to a DTO list, and
 * cutting a query into one page plus its total count.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using Microsoft.EntityFrameworkCore;

namespace CleanArchitecture.Application.Common.Mappings;

public static class MappingExtensions
{
    public static Task<List<TDestination>> ProjectToListAsync<TDestination>(this IQueryable queryable, AutoMapper.IConfigurationProvider configuration)
        => queryable.ProjectTo<TDestination>(configuration).ToListAsync();

    public static async Task<PaginatedList<TDestination>> PaginatedListAsync<TDestination>(this IQueryable<TDestination> queryable, int pageNumber, int pageSize)
    {
        var count = await queryable.CountAsync();
        // pageNumber is 1-based: page 3 with size 10 skips 20 rows and takes 10. The count above
        // runs on the unpaged query, so this takes two queries.
        var items = await queryable.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync();
        return new PaginatedList<TDestination>(items, count, pageNumber, pageSize);
    }
}
