using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A cash receipt (ICashGetPayService): the header of the money or cheques received.
/// </summary>
public class CasGetPay
{
    [Key]
    public int PkfGetPay { get; set; }
    public int AccYear { get; set; }
    public string? GetPayDate { get; set; }
    public int? FkfEmployee { get; set; }
    public string? Description { get; set; }
}
