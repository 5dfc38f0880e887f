/*
 * Read model for a first-level goods group, mapped from SalGroupGood1, with key, code and name
 * plus optional produce-type and goods-matter keys.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGroupGoods1;

public class SalGroupGood1GetDto : IMapFrom<SalGroupGood1>
{
    public int PkfGroupGood1 { get; set; }
    public string CodeGroup1 { get; set; }
    public string GroupGood1 { get; set; } = string.Empty;
    public int? FkfGoodTypeProduce { get; set; }
    public int? FkfGoodsMatter { get; set; }
}
