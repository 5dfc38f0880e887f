/*
 * Carries a contract key together with a new treater address and memo.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class SetTreaterAddressInContractDto
{
    public int pkfContract { get; set; }

    public string TreaterAddress { get; set; }
    public string Memo { get; set; }
}
