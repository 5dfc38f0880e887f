/*
 * A base info entry with a title, an FkType and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class PayTblBaseInfo
{
    [Key]
    public int Pkid { get; set; }
    public string? FldTitle { get; set; }
    public int FkType { get; set; }
    public bool IsActive { get; set; }
}
