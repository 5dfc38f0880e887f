/*
 * Describes one file attached to a parent record: its name, size, extension, memo and raw bytes.
 * Ids and text default to 0 or empty.
 */
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Common.Dtos.Activity
{
    public class AttachmentDTO
    {
        public long PkfAttachment { get; set; } = 0;
        [Required(ErrorMessage = "ارسال منشاء و یا مادر فایل الزامی است.")]
        public long FkfParent { get; set; } = 0;
        public string FileName { get; set; } = "";
        public double FileSize { get; set; } = 0;
        public string fileExtation { get; set; } = "";
        public string Memo { get; set; } = "";
        /// <summary>
        /// FileBody has no initializer, so it is null until set, and Required then fails. An empty
        /// array does pass.
        /// </summary>
        [Required(ErrorMessage = "ارسال محتوای فایل ضرورری است.")]
        public byte[] FileBody { get; set; }
    }
}
