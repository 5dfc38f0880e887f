/*
 * Data carrier for a print layout, declared mappable from the GenFormPrint entity through
 * IMapFrom. It holds only settable properties with no logic or validation, so values come from the
 * mapped entity or from C# defaults such as false and null.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormPrints;

public class GenFormPrintDto : IMapFrom<GenFormPrint>
{
    public int PkfFormPrint { get; set; }
    public int FkfForm { get; set; }
    /// <summary>
    /// Despite null!, ReportName starts as null and its type still allows null.
    /// </summary>
    public string? ReportName { get; set; } = null!;
    public string? ReportTitle { get; set; }
    public string? PaperSize { get; set; }
    /// <summary>
    /// A nullable bool has three states: true, false, or null when no value was set.
    /// </summary>
    public bool? PaperDirection { get; set; }
    public string? RowSeparator { get; set; }
    public string? FirstSignature { get; set; }
    public string? TwoSignature { get; set; }
    public string? ThreeSignature { get; set; }
    public string? FourSignature { get; set; }
    public string? FontNameTitle { get; set; }
    public bool FontBoldTitle { get; set; }
    public bool FontItalicTitle { get; set; }
    /// <summary>
    /// Unlike the non-null FontSize on print details, this title size can be null.
    /// </summary>
    public double? FontSizeTitle { get; set; }
    public bool FontUnderlineTitle { get; set; }
    public bool FontStrikethroughTitle { get; set; }

    public bool ReportDefault { get; set; }
    public string? FormNo { get; set; }
    public string? ReviwDate { get; set; }
    public string? ReviwNo { get; set; }
    public string? ProcedureName { get; set; }
    public string? DefaultParameters1 { get; set; }
    public string? DefaultParameters2 { get; set; }
    public string? DefaultParameters3 { get; set; }
    public string? DefaultParameters4 { get; set; }
    public bool Signature { get; set; }
    public bool Iso { get; set; }
    public bool PrintCreateDate { get; set; }
    public bool PrintAdvance { get; set; }
}
