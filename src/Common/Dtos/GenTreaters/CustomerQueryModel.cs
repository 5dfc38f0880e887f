/*
 * Carries one customer row with the fields CustomerFilter searches on, plus fkfCity. Here
 * pkfTreater and type are non-nullable, so they read 0 when unset.
 */
namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public class CustomerQueryModel
{
    public int pkfTreater { get; set; }

    public string? name { get; set; } = null;

    public string? famile { get; set; } = null;

    public string? fullName { get; set; } = null;

    public string? treaterCode { get; set; } = null;
    public int type { get; set; }
    public string? mobile { get; set; } = null;
    public string? mail { get; set; } = null;
    /// <summary>
    /// fkfCity has no counterpart in CustomerFilter, which matches on the titleCity and stateTitle
    /// text instead.
    /// </summary>
    public int fkfCity { get; set; }
    public string? address { get; set; } = null;
    public string? economicCode { get; set; } = null;
    public string? regNumber { get; set; } = null;
    public string? titleCity { get; set; } = null;
    public string? stateTitle { get; set; } = null;
}
