/*
 * Read model of a stored GenDocument that matches the create input but adds the PkfDocument key
 * and allows a null DocumentType; Memo again defaults to empty.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenDocuments;

public class GenDocumentGetDto : IMapFrom<CrmWebApi.Domain.Entities.GenDocument>
{
    public int PkfDocument { get; set; }

    public string? DocumentType { get; set; }

    public int FkfDocumentReference { get; set; }

    public byte[]? FileScan { get; set; }

    public string? FileExt { get; set; }

    public int? FileSize { get; set; }

    public string? filename { get; set; }

    public string DocumentReferenceTableName { get; set; }

    public string Memo { get; set; } = string.Empty;

    public Guid? UId { get; set; }


}
