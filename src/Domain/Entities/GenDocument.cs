/*
 * A stored file attached to a row of some table, named by FkfDocumentReference and
 * DocumentReferenceTableName, with a type, memo, name, extension and size.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenDocument
{
    [Key]
    public int PkfDocument { get; set; }

    public Guid? UId { get; set; }

    public string? DocumentType { get; set; }

    public int FkfDocumentReference { get; set; }

    public string? DocumentReferenceTableName { get; set; }

    public string? Memo { get; set; }

    public int? FileSize { get; set; }

    public string? filename { get; set; }

    public string? FileExt { get; set; }

    /// <summary>
    /// The raw file content, which is nullable.
    /// </summary>
    public byte[]? FileScan { get; set; }
}
