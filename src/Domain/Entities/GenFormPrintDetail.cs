/*
 * One column of a print layout, tied to a GenFormPrint by FkfFormPrint: its font, source column,
 * Rtitle, Rorder, Rprint, width, aggregate function, decimal places, thousand separator and
 * alignment.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenFormPrintDetail
{
    [Key]
    public int PkfFormPrintDetail { get; set; }
    public int FkfFormPrint { get; set; }
    public string? FontName { get; set; }
    public bool FontBold { get; set; }
    public bool FontItalic { get; set; }
    public double FontSize { get; set; }
    public bool FontUnderline { get; set; }
    public bool FontStrikethrough { get; set; }
    public string? ColumnName { get; set; }
    public string? Rtitle { get; set; }
    public int Rorder { get; set; }
    public bool Rprint { get; set; }
    /// <summary>
    /// Rwidth is a decimal, while FontSize is a double.
    /// </summary>
    public decimal Rwidth { get; set; }
    public string? RaggregateFunction { get; set; }
    public int RdecimalPlace { get; set; }
    public bool RthousandSeparator { get; set; }
    public string? RalignmentH { get; set; }
    public string? RalignmentV { get; set; }
    /// <summary>
    /// ColumnCheckBox is a bool, while ColumnKey and Duplicates are stored as nullable strings.
    /// </summary>
    public bool ColumnCheckBox { get; set; }
    public string? ColumnKey { get; set; }
    public string? Duplicates { get; set; }
}
