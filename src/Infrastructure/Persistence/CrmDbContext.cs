using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace CrmWebApi.Infrastructure.Persistence;

/// <summary>
/// The one database of the program. Every class of the entity namespaces that marks a [Key] is a table.
/// </summary>
public class CrmDbContext(DbContextOptions<CrmDbContext> options) : DbContext(options)
{
    private static readonly string[] EntityNamespaces = { "CrmWebApi.Domain.Entities", "General.Entity", "RavandEngine.Domain.Entities" };

    public static IEnumerable<Type> EntityTypes => typeof(CrmDbContext).Assembly.GetTypes()
        .Where(t => t.IsClass && !t.IsAbstract && EntityNamespaces.Contains(t.Namespace)
            && t.GetProperties().Any(p => p.GetCustomAttribute<KeyAttribute>() is not null));

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var type in EntityTypes)
            modelBuilder.Entity(type);
    }
}
