/*
 * Mutable class mapped from the GenFormGrid entity for reading one form grid; unlike the list
 * version, it has no grid name or key field.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormGrids;

public class GenFormGridGetDto : IMapFrom<GenFormGrid>
{   
    public GenFormGridGetDto(){}
    /// <summary>
    /// Sets all five properties from the arguments, while the empty constructor leaves strings null
    /// and numbers zero.
    /// </summary>
    public GenFormGridGetDto(int FormId, byte TypeId, string Style, int UserId, string inputParams)
    {
        this.FormId = FormId;
        this.TypeId = TypeId;
        this.Style = Style;
        this.UserId = UserId;
        InputParams = inputParams;
    }
    public int FormId { get; set; }
    public byte TypeId { get; set; }
    public string Style { get; set; }
    public int UserId { get; set; }
    public string InputParams { get; set; }
}
