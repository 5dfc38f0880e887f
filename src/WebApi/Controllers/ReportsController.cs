/*
 * Serves report data in two ways: dashboard queries bound from the query string, and POST
 * endpoints whose procedure parameters arrive as JSON. Parameter dictionaries come in holding
 * JsonElement values, and Plain turns them into ints, longs, decimals, booleans, strings or raw
 * JSON text before the query goes through Mediator. The two grid endpoints choose their row type
 * at run time from the route and build the closed generic query by reflection. They depend on the
 * handlers Program registers for the same [SpName] classes, and an unknown row type gets 404.
 */
using System.Dynamic;
using System.Reflection;
using System.Text.Json;
using CrmWebApi.Application.Common.Dtos.ReportDocs;
using CrmWebApi.Application.Features.Reports.Queries;
using CrmWebApi.Application.Features.Reports.Queries.Grid;
using CrmWebApi.Application.Features.Reports.Queries.Stimulsoft;
using CrmWebApi.Domain.Attributes;
using Microsoft.AspNetCore.Mvc;
using Sadra.DynamicGrid;

namespace CrmWebApi.WebApi.Controllers;

/// <summary>
/// GridRows is built once, when the class is first used, from every [SpName] type in the program's
/// assembly. It is keyed by simple class name ignoring case, so "CustomerRow" and "customerrow"
/// find the same type. Two such classes with one name would make ToDictionary throw, and the class
/// would fail to initialize. DynamicGrid and Search bind the body as the object-typed query and
/// copy its fields into DynamicGridQuery&lt;row&gt; or SearchQuery&lt;row&gt; through
/// Activator.CreateInstance, passing the base controller's UserId. The argument order must match
/// that query's constructor, and the result is sent untyped.
/// </summary>
public class ReportsController : ApiControllerBase
{
    /// <summary>The grid row types, by class name: the classes that name their procedure with [SpName].</summary>
    private static readonly Dictionary<string, Type> GridRows = typeof(Program).Assembly.GetTypes()
        .Where(t => t.GetCustomAttribute<SpNameAttribute>() is not null)
        .ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Each dashboard endpoint binds its query from the query string and returns the Response its
    /// handler builds; the signature's DTO type must match the query's response type.
    /// </summary>
    [HttpGet]
    public async Task<Response<List<ReportDashboardContactAllDto>>> ReportDashboardContactAll([FromQuery] ReportDashboardContactAllQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardContactConvertDto>>> ReportDashboardContactConvert([FromQuery] ReportDashboardContactConvertQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardContactInMonthDto>>> ReportDashboardContactInMonth([FromQuery] ReportDashboardContactInMonthQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardProformaAllDto>>> ReportDashboardProformaAll([FromQuery] ReportDashboardProformaAllQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardSaleInMonthDto>>> ReportDashboardSaleInMonth([FromQuery] ReportDashboardSaleInMonthQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardSaleInYearDto>>> ReportDashboardSaleInYear([FromQuery] ReportDashboardSaleInYearQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardTreaterAllDto>>> ReportDashboardTreaterAll([FromQuery] ReportDashboardTreaterAllQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardTreaterDetailsDto>>> ReportDashboardTreaterDetails([FromQuery] ReportDashboardTreaterDetailsQuery request)
        => await Mediator.Send(request);

    [HttpGet]
    public async Task<Response<List<ReportDashboardContactConvertDto>>> DashboardCancelProforma([FromQuery] DashboardCancelProformaQuery request)
        => await Mediator.Send(request);

    /// <summary>The grid of a form grid row, its rows read as the grid row type that the route names.</summary>
    [HttpPost("{rowType}")]
    public async Task<IActionResult> DynamicGrid(string rowType, [FromBody] DynamicGridQuery<object> request)
        => GridRows.TryGetValue(rowType, out var row)
            ? Ok(await Mediator.Send(Activator.CreateInstance(typeof(DynamicGridQuery<>).MakeGenericType(row), request.formGridId,
                Plain(request.objParams), request.requestModel, UserId, request.aggregates, request.tabId, request.isCache)!))
            : NotFound();

    /// <summary>The rows of a form grid row's procedure, read as the grid row type that the route names.</summary>
    [HttpPost("{rowType}")]
    public async Task<IActionResult> Search(string rowType, [FromBody] SearchQuery<object> request)
        => GridRows.TryGetValue(rowType, out var row)
            ? Ok(await Mediator.Send(Activator.CreateInstance(typeof(SearchQuery<>).MakeGenericType(row), request.formGridId,
                Plain(request.objParams), UserId, request.tabId, request.isCache)!))
            : NotFound();

    /// <summary>
    /// The record copy replaces only objParams. Plain passes non-JSON values through unchanged.
    /// Numbers become int if they fit, else long, else decimal (7 → int, 5000000000 → long, 2.5 →
    /// decimal). true/false becomes bool, JSON null becomes null, and objects or arrays become
    /// their raw text. A null dictionary stays null. The (object) cast on the long stops the inner
    /// conditional from being typed decimal, which would otherwise turn 5000000000 into a decimal.
    /// </summary>
    [HttpPost]
    public async Task<Response<DataSourceResult>> ReportGet([FromBody] ReportGetQuery request)
        => await Mediator.Send(request with { objParams = Plain(request.objParams) });

    /// <summary>
    /// The with expression also puts the base controller's UserId in userId, so a userId sent in
    /// the body is not used.
    /// </summary>
    [HttpPost]
    public async Task<Response<DataSourceResult>> GetReport([FromBody] GetReportQuery request)
        => await Mediator.Send(request with { objParams = Plain(request.objParams), userId = UserId });

    /// <summary>
    /// Same parameter handling and userId override as GetReport; rows come back as ExpandoObject
    /// lists.
    /// </summary>
    [HttpPost]
    public async Task<Response<List<ExpandoObject>>> GetStimulsoftReport([FromBody] GetStimulsoftReportQuery request)
        => await Mediator.Send(request with { objParams = Plain(request.objParams), userId = UserId });

    /// <summary>The procedure's parameters as JSON gave them, turned into the plain values that the database takes.</summary>
    private static Dictionary<string, object> Plain(Dictionary<string, object>? parameters)
        => parameters?.ToDictionary(p => p.Key, p => p.Value is not JsonElement json ? p.Value : json.ValueKind switch
        {
            JsonValueKind.String => json.GetString(),
            JsonValueKind.Number => json.TryGetInt32(out var number) ? number : json.TryGetInt64(out var large) ? (object)large : json.GetDecimal(),
            JsonValueKind.True or JsonValueKind.False => json.GetBoolean(),
            JsonValueKind.Null => null,
            _ => (object)json.GetRawText()
        });
}
