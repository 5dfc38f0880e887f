/*
 * Read model of a GenBank row marked with IMapFrom; PrintKeler is its only optional field and
 * starts as null.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenBanks;
public class GenBankGetDto : IMapFrom<CrmWebApi.Domain.Entities.GenBank>
{
    public int PkfBank { get; set; }

    public int RowPrint { get; set; }

    public string Bank { get; set; } = null!;

    public string? PrintKeler { get; set; } = null;

    public string BankCode { get; set; } = null!;
}
