using CleanArchitecture.Application.Common.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace CrmWebApi.Infrastructure.Services.Caching;

/// <summary>
/// CacheTech.Memory: entries in the process's memory cache, kept for a few minutes so that a grid's rows follow
/// the database again soon.
/// </summary>
public class MemoryCacheService(IMemoryCache cache) : ICacheService
{
    private static readonly TimeSpan Lifetime = TimeSpan.FromMinutes(5);

    public Task<T?> TryGet<T>(string cacheKey)
        => Task.FromResult(cache.TryGetValue(cacheKey, out T? value) ? value : default);

    public Task Set<T>(string cacheKey, T value)
    {
        cache.Set(cacheKey, value, Lifetime);
        return Task.CompletedTask;
    }

    public Task Remove(string cacheKey)
    {
        cache.Remove(cacheKey);
        return Task.CompletedTask;
    }
}

/// <summary>
/// CacheTech.Hybrid: a memory cache in front of a shared one; with no shared cache here it is the same memory
/// store, so what it sets the Memory cache reads.
/// </summary>
public class HybridCacheService(IMemoryCache cache) : MemoryCacheService(cache);
