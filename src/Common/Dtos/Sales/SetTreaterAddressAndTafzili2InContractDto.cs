/*
 * Carries a treater address, a memo and an optional fkfTafzili2 key together with a workflow
 * instance id instead of a contract key.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class SetTreaterAddressAndTafzili2InContractDto
{
    public int? fkfTafzili2 { get; set; }

    public string TreaterAddress { get; set; }
    public string Memo { get; set; }
    public  int WorkflowInstanceId { get; set; }
}
