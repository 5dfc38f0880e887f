/*
 * Print settings for one report of a form: name and title, paper size and direction, row
 * separator, four signatures, the title font, FormNo with ReviwNo and ReviwDate, and a procedure
 * with up to four default parameter strings.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class GenFormPrint
{
    [Key]
    public int PkfFormPrint { get; set; }
    public int FkfForm { get; set; }
    public string? ReportName { get; set; }
    public string? ReportTitle { get; set; }
    public string? PaperSize { get; set; }
    /// <summary>
    /// PaperDirection is a nullable bool, so it has three states: true, false and unset.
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
    /// FontSizeTitle is nullable, unlike FontSize in GenFormPrintDetail.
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
    /// <summary>
    /// Signature, Iso, PrintCreateDate and PrintAdvance are non-null bools, false on a new object.
    /// </summary>
    public bool Signature { get; set; }
    public bool Iso { get; set; }
    public bool PrintCreateDate { get; set; }
    public bool PrintAdvance { get; set; }
}
