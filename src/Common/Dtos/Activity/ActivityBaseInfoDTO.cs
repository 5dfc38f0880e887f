/*
 * Holds the basic fields of an activity. The ids default to 0 and the strings to empty. FkfProcess
 * starts at 1, and FkfProcessLevel has no initializer, so it is 0 unless set.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Activity
{
    public class ActivityBaseInfoDTO
    {
        public long PkfActivity { get; set; } = 0;
        public int FkfProcess { get; set; } = 1;
        public int FkfOwner { get; set; } = 0;
        public int FkfAdmin { get; set; } = 0;
        public string ExtraLinkID { get; set; } = "";
        public string ActivityCode { get; set; } = "";
        public string ActivityTitle { get; set; } = "";
        public string Memo { get; set; } = "";
        public int FkfProcessLevel { get; set; }
    }

}
