/*
 * Header of a pay request: status, AccYear, serial, a Guid UID and the creating user.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CrmPayRequest
{
    [Key]
    public int PkfCrmPayRequest { get; set; }

    public int FkfStatus { get; set; }

    public int AccYear { get; set; }

    public int Serial { get; set; }

    public Guid UID { get; set; }

    public int CreateUserId { get; set; }

    public string? CreateDate { get; set; }

    /// <summary>
    /// The creation time as a DateTime, kept beside the CreateDate string.
    /// </summary>
    public DateTime CreateDateM { get; set; }
}
