/*
 * Read model for a second-level goods group, mapped from SalGroupGood2, with key, code, name and
 * an optional FkfGroupGood1 key.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGroupGoods2;

public class SalGroupGood2GetDto : IMapFrom<SalGroupGood2>
{
    public int PkfGroupGood2 { get; set; }
    public string CodeGroup2 { get; set; }
    public string GroupGood2 { get; set; } = string.Empty;
    public int? FkfGroupGood1 { get; set; }
}
