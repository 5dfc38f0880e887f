/*
 * Grid row type for campaigns. SpName tags the class with the stored procedure name
 * CRMCampaignGetItemsSP, and each property has a Display label and a Visible flag. PkfCampaign is
 * the only property flagged false. The dates come only as Fa strings, and every field except the
 * key and IsActive is nullable.
 */
using CrmWebApi.Domain.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.CRMCampaigns
{
    [SpName("CRMCampaignGetItemsSP")]
    public class CRMCampaignItemsDynamicGridDto
    {
        /// <summary>
        /// Hidden from display but still present in every row, so a selected row keeps its campaign
        /// key.
        /// </summary>
        [Display(Name = "شناسه")]
        [Visible(false)]
        public int PkfCampaign { get; set; }
        [Display(Name = "عنوان")]
        [Visible(true)]
        public string? Title { get; set; }
        [Display(Name = "شروع")]
        [Visible(true)]
        public string? StartDateFa { get; set; }
        [Display(Name = "پایان")]
        [Visible(true)]
        public string? EndDateFa { get; set; }
        [Display(Name = "اهداف")]
        [Visible(true)]
        public string? CampaignPurpose { get; set; }
        [Display(Name = "توضیحات")]
        [Visible(true)]
        public string? Description { get; set; }
        [Display(Name = "پیش نیاز")]
        [Visible(true)]
        public string? Infrastructure { get; set; }
        [Display(Name = "فعال")]
        [Visible(true)]
        public bool IsActive { get; set; }
    }
}
