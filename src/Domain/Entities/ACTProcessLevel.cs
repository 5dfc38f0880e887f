using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTProcessLevel
{
    [Key]
    public int PkfProcessLevel { get; set; }
}
