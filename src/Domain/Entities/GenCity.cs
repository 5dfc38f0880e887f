/*
 * A city row linked to its state by FkfState, with a required CodeCity, TitleCity and TitleCityEn.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenCity
{
    [Key]
    public int PkfCity { get; set; }
    public int FkfState { get; set; }
    public string CodeCity { get; set; } = null!;
    public string TitleCity { get; set; } = null!;
    public string TitleCityEn { get; set; } = null!;
}
