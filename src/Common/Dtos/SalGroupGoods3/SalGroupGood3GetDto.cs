/*
 * Read model for a third-level goods group, mapped from SalGroupGood3, with key, code, name and an
 * optional FkfGroupGood2 key.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGroupGoods3;

public class SalGroupGood3GetDto : IMapFrom<SalGroupGood3>
{
    public int PkfGroupGood3 { get; set; }
    public string CodeGroup3 { get; set; }
    public string GroupGood3 { get; set; } = string.Empty;
    public int? FkfGroupGood2 { get; set; }
}
