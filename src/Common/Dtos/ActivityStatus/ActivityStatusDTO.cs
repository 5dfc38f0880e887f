/*
 * Describes one status change of an activity: activity, level and action ids, the next level, the
 * transfer type, the status and employee, and the date and time. It also defines the numeric codes
 * for states and transfer types.
 */
using CrmWebApi.Domain;
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.ActivityStatus
{
    public class ActivityStatusDTO
    {
        public long pkfActStatusHistory { get; set; } = 0;
        public long fkfActivity { get; set; } = 0;
        public int fkfLevel { get; set; } = 0;
        /// <summary>
        /// NextLevelID and TransferType are virtual, so derived classes can override how they are
        /// stored or computed.
        /// </summary>
        public virtual int NextLevelID { get; set; } = 0;
        public int fkfAction { get; set; } = 1;
        /// <summary>
        /// No initializer, so the default is 0, which matches no TransferTypeEnum member.
        /// </summary>
        public virtual TransferTypeEnum TransferType { get; set; }
        public int fkfStatus { get; set; } = 0;
        public int? fkfEmployee { get; set; } = 0;
        /// <summary>
        /// Date and time are held both as numbers here and as the fldDateTime string below.
        /// </summary>
        public long fldDate { get; set; } = 0;
        public int fldTime { get; set; } = 0;
        public string ExtraLinkID { get; set; } = "";
        public string fkfReportTypes {get;set;} = "";
        public string? fldDateTime { get; set; } = "";
        public string? Memo { get; set; } = "";
        /// <summary>
        /// The state codes run without gaps from 1051 (Draft) to 1062 (End).
        /// </summary>
        public enum StateType
        {
            Draft = 1051,
            Received = 1052,
            View = 1053,
            Run = 1054,
            Stop = 1055,
            Problem = 1056,
            Emergency = 1057,
            Cancel = 1058,
            Reject = 1059,
            Wait = 1060,
            Ok = 1061,
            End = 1062
        }

        /// <summary>
        /// The numbering skips 7 to 9, so Finished is 10, not 7.
        /// </summary>
        public enum TransferTypeEnum
        {
             Start = 1,
             Reject = 2,
            Referral = 3,
            IsDecision = 4,
            Stop = 5,
            Reopen = 6,
            Finished = 10,
        }

    }
}
