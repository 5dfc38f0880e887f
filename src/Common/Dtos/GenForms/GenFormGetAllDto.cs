/*
 * Read shape of a form, mappable from GenForm, with its grid rows nested as GenFormGridGetDto
 * items.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.GenFormGrids;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenForms;

public class GenFormGetAllDto : IMapFrom<GenForm>
{
    public int PkfForm { get; set; }
    public string? FormName { get; set; } = null!;
    public int? FkfSystem { get; set; }
    public byte[]? LayoutFile { get; set; }
    public int FkftypeForm { get; set; }
    public string? SkChar { get; set; }
    public int? FkfKeyType { get; set; }

    /// <summary>
    /// Starts as an empty list, so callers get an empty collection rather than null when no grids
    /// are set.
    /// </summary>
    public ICollection<GenFormGridGetDto> GenFormGrids { get; set; } = new List<GenFormGridGetDto>();
}
