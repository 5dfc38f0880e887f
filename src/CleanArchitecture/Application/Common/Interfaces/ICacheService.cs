/*
 * Asynchronous cache keyed by string: read (nullable result), write, remove.
 */
namespace CleanArchitecture.Application.Common.Interfaces;

public interface ICacheService
{
    Task<T?> TryGet<T>(string cacheKey);
    Task Set<T>(string cacheKey, T value);
    Task Remove(string cacheKey);
}
