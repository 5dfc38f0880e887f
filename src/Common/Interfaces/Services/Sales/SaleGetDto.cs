
/*
 * Empty class with no members, so an instance carries no data.
 */
namespace CrmWebApi.Application.Common.Interfaces.Services.Sales
{
    public class SaleGetDto
    {
    }
}
