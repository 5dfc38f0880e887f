using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// One item of a cash receipt; a cheque is known by its bank (FkfBankTreater) and serial number.
/// </summary>
public class CasGetPayDetail
{
    [Key]
    public int PkfGetPayDetail { get; set; }
    public int FkfGetPay { get; set; }
    public int? FkfCrmPayType { get; set; }
    public int? FkfBankTreater { get; set; }
    public string? SerialNo { get; set; }
    public string? SerialDate { get; set; }
    public long? Price { get; set; }
    public bool IsCanceled { get; set; }
}
