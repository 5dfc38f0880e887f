/*
 * Read model for a goods matter, declared for mapping from SalGoodsMatter through IMapFrom,
 * exposing its key, code and name.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalGoodsMatters;

public class SalGoodsMatterGetDto:IMapFrom<SalGoodsMatter>
{
    public  int PkfGoodsMatter { get; set; }
    public string GoodsMatterCode { get; set; } = null;
    public string GoodsMatter { get; set; } = null;
}
