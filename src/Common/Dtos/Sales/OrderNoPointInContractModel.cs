/*
 * Groups OrderNo and Point entries for one contract under a workflow instance id; the list has no
 * initializer and is null until set.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class OrderNoPointInContractModel
    {
        public int WorkflowInstanceId { get; set; }
        public int pkfContract { get; set; }
        public List<OrderNoPointInContractDetailsDto> OrderNoPoints { get; set; }
    }
}
