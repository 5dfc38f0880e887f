/*
 * Holds one goods id for a package entry of a proforma detail row.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaPackageDetailDto
    {
        public int pkfGoods { get; set; }
    }
}
