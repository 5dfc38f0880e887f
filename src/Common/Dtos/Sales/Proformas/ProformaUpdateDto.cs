/*
 * Update shape over update detail rows, adding pkfProforma beside the inherited PkfProforma.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaUpdateDto : ProformaDto<ProformaDetailUpdateDto>
    {
        public int pkfProforma { get; set; }
    }
}
