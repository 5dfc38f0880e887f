/*
 * Read model of a GenCategory row: its key, code and titles, with all three strings declared
 * non-null.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenCategories;
public class GenCategoryGetDto : IMapFrom<CrmWebApi.Domain.Entities.GenCategory>
{
    public int PkfCategory { get; set; }

    public string CategoryCode { get; set; } = null!;

    public string Category { get; set; } = null!;

    public string CategoryEn { get; set; } = null!;
}
