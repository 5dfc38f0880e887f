/*
 * A column of a form grid, set per grid and optionally per user: field name, caption, type,
 * format, visibility, width, row order, style, and mandatory, key and aggregate settings. Create
 * is the factory that builds a new row from its arguments. It derives IsAggregate from AggType, so
 * the two agree on a new row.
 */
using System.ComponentModel.DataAnnotations;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Domain.Entities;

public class GenFormGridField
{
    [Key]
    public int PkfFormGridField { get; set; }
    public int GenFormGridId { get; set; }
    public int? UserId { get; set; }
    public string? FormName { get; set; }
    public string? GridName { get; set; }
    public bool MergeColumn { get; set; }
    public bool RightToLeft { get; set; }
    public string FieldName { get; set; } = null!;
    public string Caption { get; set; } = null!;
    public string? Type { get; set; }
    public string? Format { get; set; }
    public bool IsVisible { get; set; }
    public string? Width { get; set; }
    public short RowNumber { get; set; }
    public string? Style { get; set; }
    public bool IsMandatory { get; set; }
    public bool IsAggregate { get; set; }
    public bool IsPkf { get; set; }
    public AggType? AggType { get; set; }
    public int? FkfSystem { get; set; }
    public string? EditType { get; set; }

    /// <summary>
    /// The format parameter is non-nullable here, though the Format property is nullable; the other
    /// strings keep the nullability of their properties.
    /// </summary>
    public static GenFormGridField Create(int genFormGridId, string? formName, string? gridName, bool mergeColumn,
        bool rightToLeft, string fieldName, string caption, string? type, string format, bool isVisible, string? width,
        short rowNumber, string? style, bool isMandatory, bool isPkf, int? userId, AggType? aggType, int? fkfSystem)
    {
        // Every property except the key and EditType comes from an argument, and EditType stays
        // null; IsAggregate is derived, so aggType null gives false and any AggType value gives
        // true.
        return new GenFormGridField
        {
            GenFormGridId = genFormGridId,
            FormName = formName,
            GridName = gridName,
            MergeColumn = mergeColumn,
            RightToLeft = rightToLeft,
            FieldName = fieldName,
            Caption = caption,
            Type = type,
            Format = format,
            IsVisible = isVisible,
            Width = width,
            RowNumber = rowNumber,
            Style = style,
            IsMandatory = isMandatory,
            IsPkf = isPkf,
            UserId = userId,
            AggType = aggType,
            IsAggregate = aggType != null,
            FkfSystem = fkfSystem
        };
    }
}
