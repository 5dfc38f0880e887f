/*
 * An SMS attachment entity that carries only its key property.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenSmsAttachment
{
    [Key]
    public int PkfSmsAttachment { get; set; }
}
