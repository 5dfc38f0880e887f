/*
 * Flat detail row for a report: a numeric status, dates, group, kol and moein code and name pairs,
 * three tafzili pairs, final and sanad numbers, debit-side and credit-side prices, descriptions,
 * tafzili kinds and user keys for each step.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs
{
    public class ReportDetailDocsDto
    {
        public int sanadStatus { get; set; }
        /// <summary>
        /// Every date in this class is a string, so it reaches callers in the text format of its
        /// source, with no DateTime parsing.
        /// </summary>
        public string sanadDate { get; set; }
        public string assignDate { get; set; }
        public string auditDate { get; set; }
        public string finalDate { get; set; }
        public string ultimateate { get; set; }
        public string editDate { get; set; }
        public string alarmDate { get; set; }
        public int groupCode { get; set; }
        public string groupName { get; set; }
        public int kolCode { get; set; }
        public string kolName { get; set; }
        public int moeinCode { get; set; }
        public string moeinName { get; set; }
        public int tafziliCode1 { get; set; }
        public string tafziliName1 { get; set; }
        public int tafziliCode2 { get; set; }
        public string tafziliName2 { get; set; }
        public int tafziliCode3 { get; set; }
        public string tafziliName3 { get; set; }
        public int finalNo { get; set; }
        public int sanadNo { get; set; }
        /// <summary>
        /// bedPrice and besPrice are long, so they hold whole values only.
        /// </summary>
        public long bedPrice { get; set; }
        public long besPrice { get; set; }
        public string descHeadr { get; set; }
        public string descArticle { get; set; }
        public int FkfKindTafzili1 { get; set; }
        public int FkfKindTafzili2 { get; set; }
        public int FkfFinalUser { get; set; }
        public int FkfUltimateUser { get; set; }
        public int FkfAssignUser { get; set; }
        public int FkfAuditUser { get; set; }
        public int FkfEditUser { get; set; }
        public int FkfStatusFactor { get; set; }
        public int estimate { get; set; }
    }
}
