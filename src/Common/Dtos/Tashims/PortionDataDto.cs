/*
 * Holds one selected portion row, with its amounts as long values, its dates as strings and two
 * integer ids.
 */
namespace CrmWebApi.Application.Common.Dtos.Tashims;


public class PortionDataDto
{
    public long MandehTashim { get; set; }
    public string ActionDate { get; set; }
    public string PayoffDate { get; set; }
    public int FkfType { get; set; }
    public int Pkf { get; set; }
    public long totalPriceTashim { get; set; }
    public long TotalPrice { get; set; }
}
