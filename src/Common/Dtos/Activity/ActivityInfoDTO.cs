/*
 * Flat form of a full activity record, with identity, relations, assignment, timing, tracking and
 * audit fields side by side. ActivityInfoDTO2 holds the same names and types grouped into nested
 * objects. This class gives most fields defaults, which the grouped form does not: ids start at 0,
 * strings start empty, and a few counters start at non-zero values.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Activity
{
    public class ActivityInfoDTO
    {
        public long PkfActivity { get; set; } = 0;
        public long FkfParent { get; set; } = 0;
        /// <summary>
        /// Nullable, yet the default is 0, so the value is null only when a caller sets it to null.
        /// </summary>
        public int? FkfParentLevel { get; set; } = 0;
        public int FkfActivityType { get; set; } = 1;
        public int FkfStatus { get; set; } = 0;
        public int FkfProcess { get; set; } = 1;
        /// <summary>
        /// No initializer, so it is 0 here, while FkfProcess defaults to 1.
        /// </summary>
        public int FkfProcessLevel { get; set; }
        public int FkfOwner { get; set; } = 0;
        public int FkfAdmin { get; set; } = 0;
        public int FkfExecutor { get; set; } = 0;
        public int FkfSystem { get; set; } = 0;
        public int FkfReferenceType { get; set; } = 1;
        public string ExtraLinkID { get; set; } = "";
        public long FkfReference { get; set; } = 0;
        public int FkfAction { get; set; } = 0;
        public string ActivityCode { get; set; } = "";
        public string ActivityTitle { get; set; } = "";
        public string Memo { get; set; } = "";
        /// <summary>
        /// Each moment is kept as a separate date string and time string, empty by default. No
        /// format is enforced here.
        /// </summary>
        public string DefineDate { get; set; } = "";
        public string DefineTime { get; set; } = "";
        public string PreStartDate { get; set; } = "";
        public string PreStartTime { get; set; } = "";
        public string PreEndDate { get; set; } = "";
        public string PreEndTime { get; set; } = "";
        public string PreFirstEndDate { get; set; } = "";
        public string PreFirstEndTime { get; set; } = "";
        /// <summary>
        /// Quantity is a float and starts at 1, not 0.
        /// </summary>
        public float QTY { get; set; } =1;
        public string ReceiveDate { get; set; } = "";
        public string ReceiveTime { get; set; } = "";
        public string RequiredDate { get; set; } = "";
        public string RequiredTime { get; set; } = "";
        public bool IsFixTime { get; set; } = false;
        public string StartDate { get; set; } = "";
        public string StartTime { get; set; } = "";
        public string EndDate { get; set; } = "";
        public string EndTime { get; set; } = "";
        public int Priority { get; set; } = 0;
        public int Period { get; set; } = 0;
        public long PreRunTime { get; set; } = 0;
        /// <summary>
        /// The order starts at 50, not 0.
        /// </summary>
        public long FldOrder { get; set; } = 50;
        public int HumTime { get; set; } = 0;
        public int PreHumTime { get; set; } = 0;
        public string Path { get; set; } = "";
        /// <summary>
        /// IsActive is an int flag defaulting to 1, while IsFixTime above is a bool.
        /// </summary>
        public int IsActive { get; set; } = 1;
        public int FkfRowStatus { get; set; } =  1;
        public string FldAddDate { get; set; } = "";
        public string FldAdder { get; set; } = "";
        public string FldEditDate { get; set; } = "";
        public string FldEditor { get; set; } = "";
    }
}
