/*
 * Holds one system row keyed by PkfSystem, with a nullable FkfParent reference.
 */
namespace CrmWebApi.Application.Common.Dtos.GenSystems;

public class GenSystemGetAllDto
{
    public int PkfSystem { get; set; }
    public string System { get; set; }
    public bool IsActive { get; set; }
    public int? FkfParent { get; set; }
}
