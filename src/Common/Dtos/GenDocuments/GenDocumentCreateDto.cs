/*
 * Input for storing a document that points at another row through FkfDocumentReference and
 * DocumentReferenceTableName, with optional file bytes, extension, size, name and UId. It carries
 * no document key of its own, and Memo defaults to an empty string.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenDocuments;
public class GenDocumentCreateDto : IMapFrom<CrmWebApi.Domain.Entities.GenDocument>
{

    public string DocumentType { get; set; }

    public int FkfDocumentReference { get; set; }

    public byte[]? FileScan { get; set; }

    public string? FileExt { get; set; }

    public string DocumentReferenceTableName { get; set; }

    public string Memo { get; set; } = string.Empty;

    public int? FileSize { get; set; }
    public string? filename { get; set; }
    public Guid? UId { get; set; }

}

/// <summary>
/// Holds file size and name in private fields, reachable only through the get/set methods.
/// </summary>
public class FileBaseInfo
{
    private int? fileSize;
    private string? fileName;

    public int? GetFileSize()
    {
        return fileSize;
    }

    public void SetFileSize(int? value)
    {
        fileSize = value;
    }

    public string? GetFileName()
    {
        return fileName;
    }

    public void SetFileName(string? value)
    {
        fileName = value;
    }
}

/// <summary>
/// Adds the raw file bytes to the size and name it inherits.
/// </summary>
public class FileBaseInfoForCreate : FileBaseInfo
{
    private byte[]? fileScan;

    public byte[]? GetFileScan()
    {
        return fileScan;
    }

    public void SetFileScan(byte[]? value)
    {
        fileScan = value;
    }
}
