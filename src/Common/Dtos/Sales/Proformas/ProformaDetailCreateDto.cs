/*
 * Adds nothing to ProformaDetailDto; it is the concrete detail type used by ProformaCreateDto.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaDetailCreateDto : ProformaDetailDto
    {
    }
}
