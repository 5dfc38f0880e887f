/*
 * A pay type row with its key and a nullable title.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CrmPayType
{
    [Key]
    public int PkfCrmPayType { get; set; }

    public string? Title { get; set; }
}
