/*
 * Bundles one treater's credit figures, sale approval and usance values, and a list of open
 * proformas.
 */
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;

namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public class GenTreaterProfileDto
{
    public int PkfTreater { get; set; }
    public long credit { get; set; }
    public long remindedFloat { get; set; }
    public bool saleApproved { get; set; }
    public int? usanceSale { get; set; }
    public int notCredit { get; set; }
    public string notCreditTitle { get; set; }
    /// <summary>
    /// This list has no initializer, so it stays null until it is assigned.
    /// </summary>
    public List<OpenProformaDto> openProformas { get; set; }
}
