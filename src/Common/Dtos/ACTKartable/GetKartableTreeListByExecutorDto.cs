/*
 * Flat tree row made of an id, an optional FkfParent id, a title, a type and an activity count.
 */
namespace CrmWebApi.Application.Common.Dtos.ACTKartable;

public class GetKartableTreeListByExecutorDto
{
    public int Pkf { get; set; }
    public int? FkfParent { get; set; }
    public string? Title { get; set; }
    public string? Type { get; set; }
    public int CountActivities { get; set; }
    }
