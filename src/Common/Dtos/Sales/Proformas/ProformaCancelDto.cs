/*
 * Carries the values of a proforma cancellation: the proforma and workflow instance ids, a reason
 * id, the user and contact ids, and a free-text memo.
 */
namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaCancelDto
    {
        public int pkfProforma { get; set; }
        public int FkfWorkflowInstance { get; set; }
        public int FkfCancellationReason { get; set; }

        public int FkfCancellationUser { get; set; }
        public int FkfContact { get; set; }
        public string cancellationMemo { get; set; }
    }
}
