/*
 * Carries the trust, contract, workflow definition and employee keys as plain integers.
 */
namespace CrmWebApi.Application.Common.Dtos.SalTrusts;

public class TrustSaveToProcessModel
{
    public int pkfTrust { get; set; }

    public int PkfContract { get; set; }

    public int workflowDefinitionId { get; set; }

    public int pkfEmployee { get; set; } 
}
