using CrmWebApi.Application.Common.Dtos.GenDocuments;

namespace CrmWebApi.WebApi.Controllers;

/// <summary>An uploaded file as the requests carry it: bytes, name and size behind their setters.</summary>
internal static class FormFiles
{
    public static async Task<FileBaseInfoForCreate> ToFileBaseInfo(this IFormFile file)
    {
        using var stream = new MemoryStream();
        await file.CopyToAsync(stream);
        var info = new FileBaseInfoForCreate();
        info.SetFileScan(stream.ToArray());
        info.SetFileName(file.FileName);
        info.SetFileSize((int)file.Length);
        return info;
    }
}
