/*
 * Identifies the proforma payment detail to delete by its key alone.
 */
namespace CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;

public class SalProformaPayDetailDeleteDto
{
    public int PkfSalProformaPayDetail { get; set; }
}
