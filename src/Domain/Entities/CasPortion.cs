using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

/// <summary>
/// A payment a customer made (an "import" of the allocation, table casportion): FkfType is its kind (1 cash,
/// 2 cheque ...), ActionDate the day it was received, PayoffDate the day it is due (a cheque's date).
/// Its allocations to contracts are the CasPortionDetail rows that name it.
/// </summary>
public class CasPortion
{
    [Key]
    public int PkfPortion { get; set; }
    public int AccYear { get; set; }
    public int FkfTreater { get; set; }
    public int FkfType { get; set; }
    public string? Serial { get; set; }
    public string? ActionDate { get; set; }
    public string? PayoffDate { get; set; }
    public long TotalPrice { get; set; }
    public string? Memo { get; set; }
}
