using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class CrmPayRequest
{
    [Key]
    public int PkfCrmPayRequest { get; set; }

    public int FkfStatus { get; set; }
}
