/*
 * Header fields shared by goods-request commands; the three Fkf values are non-nullable ints, so
 * they default to zero when not set.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMRequestGoods;

public class BaseCRMRequestGoodDto
{
    public string? RequestedDate { get; set; }
    public int FkfProject { get; set; }
    public int FkfStore { get; set; }
    public string? Description { get; set; }
    public int FkfTreater { get; set; }
}
