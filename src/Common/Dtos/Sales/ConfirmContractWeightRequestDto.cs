/*
 * Weight confirmation request for a contract, with per-detail amounts in a nested type, the
 * workflow instance, the contract key and the weight date. pkfEmployee is a private property
 * reached only through GetpkfEmployee and SetpkfEmployee, so serializers and binders that read
 * public properties skip it.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class ConfirmContractWeightRequestDto
{
   
    /// <summary>
    /// Declared nullable but initialized to an empty list, so it is null only when set to null
    /// explicitly.
    /// </summary>
    public List<ConfirmContractDetailWeightRequestDto>? contractDetails { get; set; } = [];

    public int WorkflowInstanceId { get; set; }

    public class ConfirmContractDetailWeightRequestDto
    {
        public int pkfContractDetail { get; set; }
        public double amount1 { get; set; }
        public double amount2 { get; set; } = 0;
    }

    public int pkfContract { get; set; }
    public string weightDate { get; set; }

    private int? pkfEmployee { get; set; }
    public int? GetpkfEmployee()
    {
        return pkfEmployee;
    }
    public void SetpkfEmployee(int? value)
    {
       
            pkfEmployee = value;
    }
}
