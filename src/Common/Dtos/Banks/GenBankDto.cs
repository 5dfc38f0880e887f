/*
 * Plain data carriers for bank records with no logic of their own; BankDto keeps two of its values
 * in private fields behind method accessors.
 */
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.Banks;

public class GenBankDto
{
    public int pkfBank { get; set; }
    public string bank { get; set; }
}

public class BankDto
{
    public int PkfBankTreater { get; set; }

    /// <summary>
    /// This value sits behind Get/Set methods rather than a property, so JSON serialization that
    /// reads properties leaves it out.
    /// </summary>
    private int pkfBank;
    public int GetPkfBank()
    {
        return pkfBank;
    }
    public void SetPkfBank(int value)
    {
        this.pkfBank = value;
    }
    private string accountName;
    public string GetAccountName()
    {
        return accountName;
    }
    public void SetAccountName(string value)
    {
        this.accountName = value;
    }
    public string Title { get; set; }
    public long Mandeh { get; set; }


}

public class TempBankDto
{
    public int pkfBank { get; set; }
    public int FkfBank { get; set; }
    public string accountName { get; set; }
}
