/*
 * Read model of one filter field on a form: the field, its UI component type, the owning FkfForm,
 * an IsBasic flag and an optional Endpoint.
 */
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Common.Dtos.GenFormFilters;
public class GenFormFilterGetDto : IMapFrom<CrmWebApi.Domain.Entities.GenFormFilter>
{

    public int Id { get; set; }

    public string FieldName { get; set; }

    public string? Title { get; set; }

    public string ComponentType { get; set; }

    public int FkfForm { get; set; }

    public bool IsBasic { get; set; }
    public string? Endpoint { get; set; }
}
