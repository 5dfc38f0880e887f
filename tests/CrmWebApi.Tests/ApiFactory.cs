using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using CrmWebApi.Infrastructure.Persistence;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace CrmWebApi.Tests;

/// <summary>
/// The real program, hosted once for all tests on a fresh database of the local PostgreSQL.
/// </summary>
public class ApiFactory : WebApplicationFactory<Program>
{
    public static readonly string Database = Environment.GetEnvironmentVariable("CRM_TEST_DATABASE") ?? "crm_test";
    private const string ServerConnection = "Host=127.0.0.1;Port=5432;Username=crm;Password=crm";

    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public ApiFactory()
    {
        using var connection = new NpgsqlConnection(ServerConnection + ";Database=crm");
        connection.Open();
        using var command = new NpgsqlCommand($"drop database if exists {Database} with (force); create database {Database}", connection);
        command.ExecuteNonQuery();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
        => builder.UseSetting("ConnectionStrings:Default", $"{ServerConnection};Database={Database}");

    /// <summary>A client signed in as the given user of appsettings.json, working in the given accounting year.</summary>
    public async Task<HttpClient> SignedInClient(string userName = "admin", string password = "admin123", int accYear = 1403)
    {
        var client = CreateClient();
        var login = await client.PostAsJsonAsync("api/Users/Login", new { userName, password });
        var body = await login.Content.ReadFromJsonAsync<JsonElement>();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", body.GetProperty("data").GetProperty("token").GetString());
        client.DefaultRequestHeaders.Add("AccYear", accYear.ToString());
        return client;
    }

    /// <summary>Rows of tables that no job writes (goods, stores, parties ...), entered directly.</summary>
    public async Task Seed(params object[] rows)
    {
        using var scope = Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<CrmDbContext>();
        context.AddRange(rows);
        await context.SaveChangesAsync();
    }

    /// <summary>What the jobs stored, read back directly.</summary>
    public async Task<T> Read<T>(Func<CrmDbContext, Task<T>> read)
    {
        using var scope = Services.CreateScope();
        return await read(scope.ServiceProvider.GetRequiredService<CrmDbContext>());
    }
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFactory>;
