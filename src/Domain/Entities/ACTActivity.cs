using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class ACTActivity
{
    [Key]
    public int PkfActivity { get; set; }
}
