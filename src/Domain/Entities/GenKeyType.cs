/*
 * A key type name, limited to 50 characters by MaxLength.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenKeyType
{
    [Key]
    public int PkfKeys { get; set; }
    [MaxLength(50)]
    public string? KeyType { get; set; }
}
