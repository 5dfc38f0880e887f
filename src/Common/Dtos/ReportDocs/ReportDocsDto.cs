/*
 * Flat header row for a report: the status key and text, type texts, user names for each step, row
 * count, numbering fields, dates held as strings and a total price.
 */
namespace CrmWebApi.Application.Common.Dtos.ReportDocs
{
    public class ReportDocsDto
    {
        public int sendingSerial { get; set; }
        public int GroupTempNO { get; set; }
        /// <summary>
        /// FkfSanadStatus holds the status key as a byte (0 to 255), next to its text form in
        /// sanadStatus.
        /// </summary>
        public byte FkfSanadStatus { get; set; }
        public int estimate { get; set; }
        public string sanadStatus { get; set; }
        public string SanadTypes { get; set; }
        public string editUser { get; set; }
        public string createUser { get; set; }
        public string assignUser { get; set; }
        public string auditUser { get; set; }
        public string finalUser { get; set; }
        //میایش تعداد ردیف ها
        public int countArticle { get; set; }
        public int pkfSanad { get; set; }
        public int tempNo { get; set; }
        public string sanadDate { get; set; }
        public int finalNo { get; set; }
        public string descHeadr { get; set; }
        public string createDate { get; set; }
        public string editDate { get; set; }
        public string assignDate { get; set; }
        public string auditDate { get; set; }
        public string finalDate { get; set; }
        public string markaz { get; set; }
        public int tempNoMarkaz { get; set; }
        public int sanadNo { get; set; }
        public int batchNo { get; set; }
        public string batchNoDate { get; set; }
        /// <summary>
        /// totalPrice is a long, like bedPrice and besPrice in ReportDetailDocsDto.
        /// </summary>
        public long totalPrice { get; set; }
        public string sanadTypesGroup { get; set; }
        public int tempNoMain { get; set; }
        public int mark { get; set; }
    }
}
