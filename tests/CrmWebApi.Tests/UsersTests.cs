/*
 * Covers password login, its refusal, and the passwordless login that a signed-in user can issue
 * for another user id; the test then uses that issued token on an endpoint that needs a token.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace CrmWebApi.Tests;

[Collection("api")]
public class UsersTests(ApiFactory api)
{
    [Fact]
    public async Task UserLoginQuery_gives_a_token_and_a_refresh_token()
    {
        var answer = await api.CreateClient().PostAsJsonAsync("api/Users/Login", new { userName = "admin", password = "admin123" });
        var data = (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data");
        // A JWT has three dot-separated parts: header, payload and signature.
        Assert.Equal(3, data.GetProperty("token").GetString()!.Split('.').Length);
        Assert.True(data.GetProperty("expiration").GetDateTime() > DateTime.UtcNow);
        Assert.False(string.IsNullOrEmpty(data.GetProperty("refreshToken").GetString()));
    }

    [Fact]
    public async Task UserLoginQuery_refuses_a_wrong_password()
    {
        var answer = await api.CreateClient().PostAsJsonAsync("api/Users/Login", new { userName = "admin", password = "wrong" });
        var body = await answer.Content.ReadFromJsonAsync<JsonElement>();
        Assert.False(body.GetProperty("succeeded").GetBoolean());
        // A failed login still returns the envelope, with succeeded false and data null.
        Assert.Equal(JsonValueKind.Null, body.GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task UserLoginWithoutPassQuery_issues_a_token_for_the_user_id()
    {
        var client = await api.SignedInClient();
        var answer = await client.PostAsJsonAsync("api/Users/LoginWithoutPass", new { userId = 2 });
        var body = await answer.Content.ReadFromJsonAsync<JsonElement>();
        var token = body.GetProperty("data").GetProperty("token").GetString();

        var asSales = api.CreateClient();
        // The issued token alone, on a fresh client, must get a 200 from an endpoint that refuses
        // calls without a token.
        asSales.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        Assert.Equal(HttpStatusCode.OK, (await asSales.GetAsync("api/Temps/GetSubProcessPropertyByStartId?startId=1")).StatusCode);
    }
}
