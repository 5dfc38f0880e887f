/*
 * Carries one goods request, with its detail lines, as returned by the by-id query handler. The
 * handler takes this object from the Dapper repository and edits it before returning it. It sets
 * each detail's missing final amounts from the ordered amounts and replaces Status with a label
 * chosen from FkfStatus.
 */
using CrmWebApi.Application.Common.Dtos.CRMRequestGoods;

namespace CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries
{
    public class CrmRequestGoodByIdQueryDto : BaseCRMRequestGoodDto
    {
        /// <summary>
        /// The handler loops over this list with no null check, so the repository has to supply a
        /// list, though it may be empty.
        /// </summary>
        public virtual List<CrmRequestGoodDetailQueryDto> CrmRequestGoodDetailQueryDtos { get; set; }

        public int? Serial { get; set; }
        public int PkfCrmRequestGood { get; set; }
        public string CreatorName { get; set; }
        public string CreateDate { get; set; }

        public string EditorName { get; set; }
        public string EditDate { get; set; }

        public string treaterName { get; set; }
        public string projectName { get; set; }
        public string storeName { get; set; }
        public string storeCode { get; set; }
        public string treaterCode { get; set; }
        public string projectCode { get; set; }
        public System.DateTime? RequestedDateM { get; set; }
        public int accYear { get; set; }
        public int FkfStatus { get; set; }
        /// <summary>
        /// The handler always overwrites this with a label chosen from FkfStatus, so any value the
        /// repository sets here is lost.
        /// </summary>
        public string Status { get; set; }

    }

    public class CrmRequestGoodDetailQueryDto : BaseCRMRequestGoodDetailDto
    {
        public int PkfCrmRequestGoodDetail { get; set; }
        public int FkfCrmRequestGood { get; set; }
        public string goodName { get; set; }

        public string goodCode { get; set; }
        public string unitName1 { get; set; }
        /// <summary>
        /// If this is null, the handler fills it from amountOrder1. amountFinal2 is filled from
        /// amountOrder2 in the same way.
        /// </summary>
        public decimal? amountFinal1 { get; set; }

        public decimal? amountFinal2 { get; set; }
        public string unitName2 { get; set; }
    }
}
