namespace CrmWebApi.Infrastructure.Persistence;

/// <summary>
/// Prepares the database at start: the tables from the EF model, then the functions that stand for the
/// stored procedures the code calls by name (the embedded Infrastructure/Sql/*.sql files, in name order).
/// </summary>
public static class DatabaseInitializer
{
    public static async Task InitializeAsync(CrmDbContext context)
    {
        await context.Database.EnsureCreatedAsync();
        var assembly = typeof(DatabaseInitializer).Assembly;
        foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".sql")).Order())
        {
            using var reader = new StreamReader(assembly.GetManifestResourceStream(name)!);
            await context.Database.ExecuteSqlRawAsync(await reader.ReadToEndAsync());
        }
    }
}
