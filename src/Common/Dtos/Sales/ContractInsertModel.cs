/*
 * Contract insert input with treater, project, store and employee keys, header values such as
 * dates, conditions and flags, and the list of ContractDetailsDto lines.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class ContractInsertModel
{
    public int fkfTreater { get; set; }
    public int fkfProject { get; set; }
    public int fkfStore { get; set; }
    public int? pkfEmployee { get; set; }

    public string payoffDate { get; set; } = "";
    public bool weight { get; set; }
    /// <summary>
    /// Uses vatTax when it is set, otherwise vatSide, otherwise 0, so vat is never null; vatTax
    /// null with vatSide 9 gives 9.
    /// </summary>
    public double? vat => vatTax ?? vatSide ?? 0;
    public double? vatTax { get; set; }
    public double? vatSide { get; set; }
    public int usance { get; set; }
    public string treaterAddress { get; set; }
    public string memo { get; set; }
    public string contractDate { get; set; }
    public int CostCenter { get; set; }
    public int TreaterOfficial { get; set; }
    public string? getCondition { get; set; }
    public string? weightDate { get; set; }
    public bool? isDeleted { get; set; }
    public bool? isLegal { get; set; }
    public long? activityCRM { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null unless the caller supplies a list.
    /// </summary>
    public List<ContractDetailsDto> ContractDetails { get; set; }
}
