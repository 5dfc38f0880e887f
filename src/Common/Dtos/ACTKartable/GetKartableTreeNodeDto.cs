/*
 * Recursive tree node whose children list starts empty rather than null, so nodes can be added at
 * once without a null check.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public class GetKartableTreeNodeDto
{
    public string key { get; set; }
    public string title { get; set; }
      public string type { get; set; }
    public int pkf { get; set; }
    public int countActivities { get; set; } 
  
    public List<GetKartableTreeNodeDto> children {get;set;}=new List<GetKartableTreeNodeDto>();
    

}
