/*
 * Read-side shape of one print-detail row, declared mappable from the GenFormPrintDetail entity
 * through IMapFrom. It holds only settable properties with no logic or validation, grouping font
 * settings, column settings and R-prefixed layout values, so any defaults come from the mapped
 * source or from C# defaults.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormPrintDetails;

public class GenFormPrintDetailGetDto : IMapFrom<GenFormPrintDetail>
{
    public int PkfFormPrintDetail { get; set; }
    public int FkfFormPrint { get; set; }
    public string? FontName { get; set; }
    public bool FontBold { get; set; }
    public bool FontItalic { get; set; }
    public double FontSize { get; set; }
    public bool FontUnderline { get; set; }
    public bool FontStrikethrough { get; set; }
    /// <summary>
    /// The null! initializer only silences the compiler, so ColumnName still starts as null and
    /// stays nullable in its type.
    /// </summary>
    public string? ColumnName { get; set; } = null!;
    public string? Rtitle { get; set; }
    public int Rorder { get; set; }
    public bool Rprint { get; set; }
    public decimal Rwidth { get; set; }
    public string? RaggregateFunction { get; set; }
    public int RdecimalPlace { get; set; }
    public bool RthousandSeparator { get; set; }
    public string? RalignmentH { get; set; }
    public string? RalignmentV { get; set; }
    public bool ColumnCheckBox { get; set; }
    public string? ColumnKey { get; set; }
    public string? Duplicates { get; set; }
}
