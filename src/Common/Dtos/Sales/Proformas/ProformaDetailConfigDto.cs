/*
 * Config detail row: the shared detail fields plus a goodVat value and two unit names that default
 * to empty strings.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaDetailConfigDto : ProformaDetailDto
    {
        public string unitName1 { get; set; } = string.Empty;
        public string unitName2 { get; set; } = string.Empty;
        public double goodVat { get; set; }
    }
}
