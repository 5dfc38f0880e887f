/*
 * A state row linked to its country by FkfCountry, with a code and two titles.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenState
{
    [Key]
    public int PkfState { get; set; }
    public int FkfCountry { get; set; }
    public string? StateCode { get; set; }
    public string? StateTitle { get; set; }
    public string? StateTitleEn { get; set; }
}
