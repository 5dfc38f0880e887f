/*
 * Configures and starts the web host. It registers the PostgreSQL CrmDbContext and, by scanning,
 * each concrete class in the chosen namespaces once per request under its application interfaces.
 * It also adds MediatR with the validation step, grid handlers closed over each [SpName] row type,
 * mapping, validators, JWT bearer authentication and controllers. The built app maps failures to
 * JSON error responses, authenticates, authorizes and routes to controllers, and initializes the
 * database before serving.
 */
using System.Reflection;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Domain.Enums;
using CrmWebApi.Application.Common.Mapping;
using CrmWebApi.Application.Features.Reports.Queries.Grid;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Infrastructure.Services.Caching;
using CrmWebApi.Infrastructure.Persistence;
using CrmWebApi.Infrastructure.Services.Users;
using CrmWebApi.WebApi;
using FluentValidation;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.IdentityModel.Tokens;
using Sadra.DynamicGrid;

// The code keeps local (unspecified-kind) DateTime values, as it did on SQL Server.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;
var configuration = builder.Configuration;
// Every scan below reads this one assembly, as does ReportsController's row lookup, so each row
// type it routes to has handlers registered here.
var assembly = typeof(Program).Assembly;

// Tables and columns are named in lower case, so the schema must use lower-case names.
services.AddDbContext<CrmDbContext>(options => options
    .UseNpgsql(configuration.GetConnectionString("Default"))
    .UseLowerCaseNamingConvention());

// Own implementations (CrmWebApi.Infrastructure.*) and the stand-ins (stubs/), each serving its interfaces
// with one instance a request.
foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
    && !t.IsNested && (t.Namespace?.StartsWith("CrmWebApi.Infrastructure") == true || t.Namespace?.StartsWith("RavandEngine") == true)))
{
    // Only interfaces under these namespace prefixes count; a class with none of them is not
    // registered at all.
    var interfaces = type.GetInterfaces().Where(i => i.Namespace?.StartsWith("CrmWebApi.Application") == true
        || i.Namespace?.StartsWith("CleanArchitecture") == true || i.Namespace?.StartsWith("RavandEngine") == true).ToList();
    if (interfaces.Count == 0)
        continue;
    services.AddScoped(type);
    // Each interface resolves to the class's own scoped registration, so all interfaces of one
    // class share a single instance within a request. When two classes serve one interface, a
    // single resolution gets the later one, and GetTypes has no set order.
    foreach (var face in interfaces)
        services.AddScoped(face, provider => provider.GetRequiredService(type));
}
services.AddSingleton<UserDirectory.UserDirectory>();
services.AddHttpContextAccessor();
services.AddMemoryCache();
// Hybrid yields HybridCacheService and any other CacheTech yields MemoryCacheService;
// GetRequiredService throws if the chosen class has no registration.
services.AddScoped<Func<CacheTech, ICacheService>>(provider => tech => tech == CacheTech.Hybrid
    ? provider.GetRequiredService<HybridCacheService>() : provider.GetRequiredService<MemoryCacheService>());

services.AddMediatR(options =>
{
    options.RegisterServicesFromAssembly(assembly);
    options.AddOpenBehavior(typeof(ValidationBehaviour<,>));
});
// The generic grid handlers, closed over each grid row type: the classes that name their procedure with [SpName].
foreach (var row in assembly.GetTypes().Where(t => t.GetCustomAttribute<SpNameAttribute>() is not null))
{
    // For a row type X, this maps IRequestHandler<DynamicGridQuery<X>, Response<DataSourceResult>>
    // to DynamicGridQueryHandler<X>, and the next line maps SearchQuery<X> with Response<List<X>>
    // to SearchQueryHandler<X>. MediatR looks handlers up by that request and response pair, so
    // these must be the response types the queries declare.
    services.AddTransient(typeof(IRequestHandler<,>).MakeGenericType(typeof(DynamicGridQuery<>).MakeGenericType(row),
        typeof(Response<DataSourceResult>)), typeof(DynamicGridQueryHandler<>).MakeGenericType(row));
    services.AddTransient(typeof(IRequestHandler<,>).MakeGenericType(typeof(SearchQuery<>).MakeGenericType(row),
        typeof(Response<>).MakeGenericType(typeof(List<>).MakeGenericType(row))), typeof(SearchQueryHandler<>).MakeGenericType(row));
}
services.AddAutoMapper(options => options.AddProfile<MyMappingProfile>());
services.AddValidatorsFromAssembly(assembly);

services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
{
    // Claim types stay as written in the token, such as sub, instead of being mapped to the long
    // ClaimTypes URIs.
    options.MapInboundClaims = false;
    options.TokenValidationParameters = new TokenValidationParameters
    {
        ValidIssuer = configuration["Jwt:Issuer"],
        ValidAudience = configuration["Jwt:Audience"],
        IssuerSigningKey = UserLoginService.SigningKey(configuration)
    };
});
services.AddAuthorization();
// The code's request types were written without nullable annotations: a string member left out is not an error by itself.
services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);

var app = builder.Build();

// A request that its validators reject is answered 400 with their messages, in the Response shape.
app.UseExceptionHandler(handler => handler.Run(async context =>
{
    var error = context.Features.Get<IExceptionHandlerFeature>()?.Error;
    context.Response.StatusCode = error is ValidationException ? StatusCodes.Status400BadRequest : StatusCodes.Status500InternalServerError;
    // Other exceptions send their Message to the client, and an empty message is sent when no
    // exception feature is present.
    var messages = error is ValidationException invalid
        ? invalid.Errors.Select(e => e.ErrorMessage).ToList()
        : new List<string> { error?.Message ?? "" };
    await context.Response.WriteAsJsonAsync(new Response<object>(null, messages));
}));
// The exception handler registered above wraps authentication, authorization and the controllers;
// authentication has to come before authorization.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

using (var scope = app.Services.CreateScope())
    await DatabaseInitializer.InitializeAsync(scope.ServiceProvider.GetRequiredService<CrmDbContext>());

app.Run();

public partial class Program;
