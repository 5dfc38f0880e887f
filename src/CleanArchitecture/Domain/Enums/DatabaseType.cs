/*
 * Database a Dapper query targets; Primary is the only value and the default.
 */
namespace CleanArchitecture.Domain.Enums;

public enum DatabaseType
{
    Primary
}
