/*
 * Status is a byte, so only values 0 through 255 fit.
 */
namespace CrmWebApi.Application.Common.Dtos.Providers;
public class ResultSmsServiceCreditDto
{
    public byte Status { get; set; }
    public string Message { get; set; }
    public long CreditAmount { get; set; }
}
