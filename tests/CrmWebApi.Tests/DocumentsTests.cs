/*
 * Uploads small text files through the GenDocuments endpoints as multipart forms and checks how
 * they are stored, listed with or without their bytes, and deleted. Each test uses a fresh UId so
 * its documents stay apart from everything else in the shared database. Upload returns the new
 * document's key, List reads the data array of a listing action, and Delete sends the UId in a
 * JSON request body.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace CrmWebApi.Tests;

/// <summary>Plain documents: uploaded, listed with and without their bytes, deleted by their UId.</summary>
[Collection("api")]
public class DocumentsTests(ApiFactory api)
{
    [Fact]
    public async Task GenDocumentCreateCommand_stores_the_uploaded_file_with_its_name_size_and_extension()
    {
        var client = await api.SignedInClient();
        var uid = Guid.NewGuid();
        var key = await Upload(client, uid, "contract.pdf", "%PDF-1.4 contract");
        var document = Assert.Single((await List(client, "GenDocumentGetByUId", uid)).EnumerateArray());
        Assert.Equal(key, document.GetProperty("pkfDocument").GetInt32());
        // 17 is the byte count of the ASCII text "%PDF-1.4 contract". The extension is stored
        // without its dot.
        Assert.Equal(("contract.pdf", "pdf", 17), (document.GetProperty("filename").GetString(), document.GetProperty("fileExt").GetString(), document.GetProperty("fileSize").GetInt32()));
        // The metadata fields come back exactly as Upload posted them.
        Assert.Equal(("قرارداد", "salContract", 12), (document.GetProperty("documentType").GetString(),
            document.GetProperty("documentReferenceTableName").GetString(), document.GetProperty("fkfDocumentReference").GetInt32()));
    }

    [Fact]
    public async Task GenDocumentGetByUIdQuery_lists_every_document_of_the_uid_with_its_bytes()
    {
        var client = await api.SignedInClient();
        var uid = Guid.NewGuid();
        await Upload(client, uid, "a.txt", "first");
        await Upload(client, uid, "b.txt", "second");
        // This file is uploaded under another UId, so it must not appear in the listing.
        await Upload(client, Guid.NewGuid(), "c.txt", "other");
        // The contents are decoded from the base64 fileScan and sorted, so the check does not
        // depend on the listing order.
        var texts = (await List(client, "GenDocumentGetByUId", uid)).EnumerateArray()
            .Select(d => Encoding.UTF8.GetString(d.GetProperty("fileScan").GetBytesFromBase64())).Order();
        Assert.Equal(new[] { "first", "second" }, texts);
    }

    [Fact]
    public async Task GenDocumentWithoutFileScanGetByUIdQuery_lists_the_documents_without_their_bytes()
    {
        var client = await api.SignedInClient();
        var uid = Guid.NewGuid();
        await Upload(client, uid, "a.txt", "first");
        var document = Assert.Single((await List(client, "GenDocumentWithoutFileScanGetByUId", uid)).EnumerateArray());
        Assert.Equal("a.txt", document.GetProperty("filename").GetString());
        // The fileScan property is present but null, not left out of the JSON.
        Assert.Equal(JsonValueKind.Null, document.GetProperty("fileScan").ValueKind);
    }

    [Fact]
    public async Task GenDocumentDeleteCommand_deletes_every_document_of_the_uid_and_then_finds_none()
    {
        var client = await api.SignedInClient();
        var uid = Guid.NewGuid();
        await Upload(client, uid, "a.txt", "first");
        await Upload(client, uid, "b.txt", "second");
        // The first delete answers 1 although two documents went, so the data says whether
        // anything was deleted rather than how many rows. The second delete finds nothing and
        // answers 0.
        Assert.Equal(1, (await Delete(client, uid)).GetProperty("data").GetInt32());
        Assert.Equal(0, (await List(client, "GenDocumentGetByUId", uid)).GetArrayLength());
        Assert.Equal(0, (await Delete(client, uid)).GetProperty("data").GetInt32());
    }

    private static async Task<int> Upload(HttpClient client, Guid uid, string name, string text)
    {
        // The part names are the fields GenDocumentCreate reads. The file part carries the file
        // name from which the stored name and extension come.
        var form = new MultipartFormDataContent
        {
            { new StringContent(uid.ToString()), "uId" },
            { new StringContent("قرارداد"), "documentType" },
            { new StringContent("12"), "fkfDocumentReference" },
            { new StringContent("salContract"), "documentReferenceTableName" },
            { new ByteArrayContent(Encoding.UTF8.GetBytes(text)), "file", name }
        };
        var answer = await (await client.PostAsync("api/GenDocuments/GenDocumentCreate", form)).Content.ReadFromJsonAsync<JsonElement>();
        // The response data holds the new document's key.
        return answer.GetProperty("data").GetInt32();
    }

    private static async Task<JsonElement> List(HttpClient client, string action, Guid uid)
        => (await client.GetFromJsonAsync<JsonElement>($"api/GenDocuments/{action}?uId={uid}")).GetProperty("data");

    /// <summary>
    /// HttpClient.DeleteAsync takes no content, so the request is built by hand to carry the UId as
    /// JSON.
    /// </summary>
    private static async Task<JsonElement> Delete(HttpClient client, Guid uid)
        => await (await client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/GenDocuments/GenDocumentDelete") { Content = JsonContent.Create(new { uid }) }))
            .Content.ReadFromJsonAsync<JsonElement>();
}
