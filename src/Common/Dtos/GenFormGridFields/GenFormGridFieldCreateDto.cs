/*
 * Positional record for creating one grid column of a form. All values come through the
 * constructor and become init-only properties, and AggType, FkfSystem and the string? members may
 * be null.
 */
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Dtos.GenFormGridFields;
public record GenFormGridFieldCreateDto
(
    int PkfFormGridField,
    int GenFormGridId,
    string? FormName,
    string? GridName,
    bool MergeColumn,
    bool RightToLeft,
    string FieldName,
    string Caption,
    string? Type,
    string Format,
    bool IsVisible,
    string? Width,
    short RowNumber,
    string? Style,
    bool IsMandatory,
    bool IsAggregate,
    bool IsPkf,
    AggType? AggType,
    int? FkfSystem
) : IMapFrom<GenFormGridField>
{
}
