/*
 * Checks that the Temps endpoint returns three items counted up from startId, the third with id 12
 * for a startId of 10, and that it refuses a client that has no token.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace CrmWebApi.Tests;

[Collection("api")]
public class TempsTests(ApiFactory api)
{
    [Fact]
    public async Task GetSubProcessPropertyByStartIdQuery_numbers_three_items_from_the_start_id()
    {
        var client = await api.SignedInClient();
        var items = await client.GetFromJsonAsync<JsonElement>("api/Temps/GetSubProcessPropertyByStartId?startId=10");
        Assert.Equal(3, items.GetArrayLength());
        Assert.Equal(12, items[2].GetProperty("id").GetInt32());
    }

    [Fact]
    public async Task A_call_without_a_token_is_refused()
    {
        // CreateClient sends no Authorization header, unlike SignedInClient.
        var answer = await api.CreateClient().GetAsync("api/Temps/GetSubProcessPropertyByStartId?startId=10");
        Assert.Equal(HttpStatusCode.Unauthorized, answer.StatusCode);
    }
}
