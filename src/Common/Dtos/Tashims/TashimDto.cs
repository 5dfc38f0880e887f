/*
 * Defines the row shapes for reading and saving portions. TashimV2Dto is the listed row: each
 * member carries a display caption and a Visible flag. TashimDto repeats its members without
 * attributes and without payoffDate. Saving goes through TashimSaveInput, which pairs a list of
 * PortionDataDto rows with one pkfContract. MyRequestModel is a generic holder for two selected
 * row lists.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Tashims;

/// <summary>
/// Neither list is initialised, so both are null until a caller or binder sets them.
/// </summary>
public class MyRequestModel<T1, T2>
{
    public List<T1> SelectedImportRows { get; set; }
    public List<T2> SelectedExportRows { get; set; }
}

public class TashimSaveInput
{
    /// <summary>
    /// Null unless the request supplies it, since no initial list is given.
    /// </summary>
    public List<PortionDataDto> SelectedImportRows { get; set; }
    public int pkfContract { get; set; }
}

/// <summary>
/// SpName is given a name string; Display supplies each column's caption, and Visible(false) marks
/// pkf and FkfTreater as the two hidden columns.
/// </summary>
[SpName(spName: "casstpPortionAllImport")]
public class TashimV2Dto
{
    [Display(Name = "نوع")]
    [Visible(true)]
    public string getType { get; set; }
    [Display(Name = "سریال")]
    [Visible(true)]
    public string serial { get; set; }
    [Display(Name = "مبلغ کل")]
    [Visible(true)]
    public long totalprice { get; set; }
    [Display(Name = "تاریخ انجام")]
    [Visible(true)]
    public string actionDate { get; set; }
    [Display(Name = "تاریخ سررسید")]
    [Visible(true)]
    public string payoffDate { get; set; }
    [Display(Name = "مبلغ کل تسهیم")]
    [Visible(true)]
    public long totalPriceTashim { get; set; }
    [Display(Name = "مانده تسهیم")]
    [Visible(true)]
    public long mandehTashim { get; set; }
    [Display(Name = "توضیحات")]
    [Visible(true)]
    public string memo { get; set; }
    [Display(Name = "شناسه نوع")]
    [Visible(true)]
    public int FkfType { get; set; }
    [Display(Name = "شناسه")]
    [Visible(false)]
    public int pkf { get; set; }
    [Display(Name = "شناسه مشتری")]
    [Visible(false)]
    public int FkfTreater { get; set; }
}

/// <summary>
/// Same members as TashimV2Dto except payoffDate, and with no display or visibility metadata.
/// </summary>
public class TashimDto
{
    public string getType { get; set; }
    public string serial { get; set; }
    public long totalprice { get; set; }
    public string actionDate { get; set; }
    public long totalPriceTashim { get; set; }
    public long mandehTashim { get; set; }
    public string memo { get; set; }
    public int FkfType { get; set; }
    public int pkf { get; set; }
    public int FkfTreater { get; set; }
    
}
