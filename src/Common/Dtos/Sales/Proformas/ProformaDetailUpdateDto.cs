/*
 * Adds nothing to ProformaDetailDto; it is the detail type used by ProformaUpdateDto.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaDetailUpdateDto : ProformaDetailDto
    {

    }
}
