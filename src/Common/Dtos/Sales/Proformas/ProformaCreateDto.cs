/*
 * Create shape: base proforma fields with create detail rows, adding pkfContactAdmin, an optional
 * workflowDefinitionId and an accYear that hides the inherited one.
 */
using CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaCreateDto : ProformaDto<ProformaDetailCreateDto>
    {
        public int accYear { get; set; }
        public int pkfContactAdmin { get; set; }
        public int? workflowDefinitionId { get; set; }
    }
}
