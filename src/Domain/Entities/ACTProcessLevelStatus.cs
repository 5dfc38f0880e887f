using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTProcessLevelStatus
{
    [Key]
    public int PkfProcessLevelStatus { get; set; }
}
