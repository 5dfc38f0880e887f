/*
 * A file attached to a contact, held as raw bytes in FileBody, under an attachment group and an
 * optional FkfSecurity. The adder and editor are kept as text, each with a nullable date.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CRMContactAttachments
{
    [Key]
    public int PkfAttachment { get; set; }

    public int FkfContact { get; set; }

    public int FkfAttachGroup { get; set; }

    public int? FkfSecurity { get; set; }

    public string? FileName { get; set; }

    public string? Memo { get; set; }

    public byte[]? FileBody { get; set; }

    public string? FldAdder { get; set; }

    public DateTime? FldAddDate { get; set; }

    public string? FldEditor { get; set; }

    public DateTime? FldEditDate { get; set; }
}
