/*
 * Entity holding only its key, PkfProformaPackageDetail, and no other columns.
 */
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Domain.Entities;

public class SalProformaPackageDetail
{
    [Key]
    public int PkfProformaPackageDetail { get; set; }
}
