/*
 * Bill of lading input tied to a workflow instance and a contract, with the fkfPortrage key, the
 * output number and its date as strings, the plaque number, and the driver's name, phone and
 * national code.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales;

public class BillOfLadingDto
{
    public int WorkflowInstanceId { get; set; }
    public int pkfContract { get; set; }
    public int fkfPortrage { get; set; }
    public string outPutNoDate { get; set; }
    public string outputNo { get; set; }
    public string plaqueNo { get; set; }
    public string driverName { get; set; }
    public string driverTell { get; set; }
    public string driverNationalCode { get; set; }
}
