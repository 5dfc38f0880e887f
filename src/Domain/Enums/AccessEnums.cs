/*
 * Four enums declared with no named members; any value of them is a cast integer.
 */
namespace CrmWebApi.Domain.Enums;

public enum SystemEnum
{
}

public enum TypeFormEnum
{
}

public enum FormNameEnum
{
}

public enum AccessNameEnum
{
}
