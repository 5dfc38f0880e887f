/*
 * Read model of a GenCity row, carrying its key, the owning FkfState key, a code and its titles.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenCities;
public class GenCityGetDto : IMapFrom<CrmWebApi.Domain.Entities.GenCity>
{
    public int PkfCity { get; set; }

    public int FkfState { get; set; }

    public string CodeCity { get; set; } = null!;

    public string TitleCity { get; set; } = null!;

    public string TitleCityEn { get; set; } = null!;
}
