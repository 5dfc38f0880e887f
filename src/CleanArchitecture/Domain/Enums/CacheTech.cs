/*
 * Kinds of cache the application can use: in memory or hybrid.
 */
namespace CleanArchitecture.Domain.Enums;

public enum CacheTech
{
    Memory,
    Hybrid
}
