/*
 * Tashim endpoints: TashimGet rewrites its JSON parameter values before sending the query, and
 * TashimImport forwards its body unchanged.
 */
using System.Text.Json;
using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Features.Tashims.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class TashimsController : ApiControllerBase
{
    /// <summary>The procedure's parameters arrive as JSON values and go on as plain numbers, flags and texts.</summary>
    [HttpPost]
    public async Task<Response<List<TashimSellerDto>>> TashimGet([FromBody] TashimGetQuery query)
        => await Mediator.Send(query with { objParams = query.objParams?.ToDictionary(p => p.Key, p => p.Value is JsonElement value ? Plain(value) : p.Value) });

    [HttpPost]
    public async Task<Response<List<PortionDataDto>>> TashimImport([FromBody] TashimImportQuery query)
        => await Mediator.Send(query);

    /// <summary>
    /// Numbers become int if they fit and decimal otherwise, with no long step (7 → int, 5000000000
    /// → decimal). JSON null, objects, arrays and any other kinds all become null. A null objParams
    /// stays null in the record copy.
    /// </summary>
    private static object Plain(JsonElement value) => value.ValueKind switch
    {
        JsonValueKind.Number => value.TryGetInt32(out var number) ? number : (object)value.GetDecimal(),
        JsonValueKind.True or JsonValueKind.False => value.GetBoolean(),
        JsonValueKind.String => value.GetString(),
        _ => null,
    };
}
