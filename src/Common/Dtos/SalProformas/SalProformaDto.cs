/*
 * Proforma header mapped from SalProforma through IMapFrom, with its lines nested in
 * SalProformaDetails as SalProformaDetailDto items. The list is created empty, so a new proforma
 * with no lines exposes an empty list rather than null.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.SalProformas;

public class SalProformaDto : IMapFrom<SalProforma>
{
    public int pkfProforma { get; set; }


    public int FkfStatus { get; set; }


    public int? FkfSeller { get; set; }


    /// <summary>
    /// PayoffDate, like CreateDate, ProformaDate and editDate, is held as a string rather than as a
    /// DateTime.
    /// </summary>
    public string PayoffDate { get; set; }


    public long Vat { get; set; }


    public int Serial { get; set; }


    public bool weight { get; set; }


    public int? FkfProject { get; set; }


    public int? FkfMarkaz { get; set; }


    public int? FkfCurrency { get; set; }


    /// <summary>
    /// RialRate and Usance start at 0 when not supplied, so an unset value reads the same as an
    /// explicit zero.
    /// </summary>
    public decimal RialRate { get; set; } = 0;


    public long? AddressNo { get; set; }


    public int? FkfContact { get; set; }


    public string Garanti { get; set; } = "";


    public bool IsLegal { get; set; }


    public Guid? uidPerforma { get; set; }


    public int FkfProformaType { get; set; }

    public string? CreateDate { get; set; }
    public string? ProformaDate { get; set; } = "";
    public int? DeliveryMethodBaseInfo { get; set; }
    public int? FkfWorkflowInstance { get; set; }
    public string? Memo { get; set; } = "";
    public string? Banks { get; set; } = "";
    public string? Address { get; set; } = "";

    /// <summary>
    /// AccYear is non-nullable and reads 0 when it is not supplied.
    /// </summary>
    public int AccYear { get; set; }

    public string? GetCondition { get; set; } = "";
    public string? PayCondition { get; set; } = "";
    public int? FkfTreaterMoein { get; set; }

    public string? editDate { get; set; }
    public int? FkfEditUser { get; set; }
    /// <summary>
    /// FkfCreateUser is always present, while FkfEditUser is nullable, so a proforma that has never
    /// been edited can carry no edit user.
    /// </summary>
    public int FkfCreateUser { get; set; }


    public bool? IsDirty { get; set; }
    public int Usance { get; set; } = 0;
    public int? FkfCRMDailyPrice { get; set; }
    public List<SalProformaDetailDto> SalProformaDetails { get; set; } = new();
    public bool? HasCut { get; set; }
    public bool? CutFinanceCondition { get; set; }
    public bool? ExitFinanceCondition { get; set; }
}
