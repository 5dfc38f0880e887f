/*
 * Flat row that pairs nullable owner, process and level ids with their titles and a non-nullable
 * activity count.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public class GetKartableTreeListDto
{
    public int? FkfOwner { get; set; }
    public String? Owner { get; set; }
    public int? FkfProcess { get; set; }
    public String? ProcessTitle { get; set; }
    public int? FkfLevel { get; set; }
    public String? LevelTitle { get; set; } 
    public int CountAcitvities { get; set; }  
}
