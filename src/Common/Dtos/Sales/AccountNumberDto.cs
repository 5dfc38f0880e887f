/*
 * Bank account details, with a read-only fullName that joins them into a single Persian sentence.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class AccountNumberDto
{
    public string accountNumber { get; set; }
    public string bankName { get; set; }
    public string branchName { get; set; }
    public string accountOwner { get; set; }
    public string shaba { get; set; }

    public string fullName
    {
        get
        {
            // A null, empty or whitespace shaba drops the shaba part; otherwise the shaba is
            // appended at the end, after the owner's name.
            if (string.IsNullOrWhiteSpace(shaba))
                return $"شماره حساب {accountNumber} بانک {bankName} شعبه {branchName} به نام {accountOwner}";
            else
                return $"شماره حساب {accountNumber} بانک {bankName} شعبه {branchName} به نام {accountOwner} شبا {shaba}";
        }
    }
}
