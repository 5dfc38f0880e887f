/*
 * Read model of one form grid column, covering layout flags, naming, caption, type, format,
 * EditType and an optional aggregate type.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Dtos.GenFormGridFields;
public class GenFormGridFieldGetAllDto : IMapFrom<GenFormGridField>
{

    public int PkfFormGridField { get; set; }
    /// <summary>
    /// An int here, while the create record takes RowNumber as a short.
    /// </summary>
    public int RowNumber { get; set; }
    /// <summary>
    /// Named Visible and Mandatory here, where the create record uses IsVisible and IsMandatory.
    /// </summary>
    public bool Visible { get; set; }
    public bool MergeColumn { get; set; }
    public string Width { get; set; }
    public bool Mandatory { get; set; }
    public bool RightToLeft { get; set; }
    public int GenFormGridId { get; set; }
    public string Style { get; set; }
    public string FormName { get; set; } = null!;
    public string GridName { get; set; } = null!;
    public string FieldName { get; set; } = null!;
    public string Caption { get; set; } = null!;
    public string Type { get; set; } = null!;
    public string Format { get; set; } = null!;
    public string EditType { get; set; } = null!;
    public bool IsPkf { get; set; }
    public AggType? AggType { get; set; }

}
