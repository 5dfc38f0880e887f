/*
 * Mutable class mapped from the GenFormGrid entity for listing form grids, with settable
 * properties and two constructors.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormGrids;

public class GenFormGridGetAllDto : IMapFrom<GenFormGrid>
{   
    public GenFormGridGetAllDto(){}
    /// <summary>
    /// Sets every property except PkfFormGrid, which stays 0 unless it is assigned afterwards.
    /// </summary>
    public GenFormGridGetAllDto(int FormId, byte TypeId, string Style,int UserId, string inputParams,string gridName)
    {
        this.FormId = FormId;
        this.TypeId = TypeId;
        this.Style = Style;
        this.UserId = UserId;
        InputParams = inputParams;
        this.GridName = gridName;
    }
    public int FormId { get; set; }
    public byte TypeId { get; set; }
    public string Style { get; set; }
    public int UserId { get; set; }
    public string InputParams { get; set; }
    public int PkfFormGrid { get; set; }    
    public string GridName { get; set; }
}
