/*
 * Pairs a caption text with an integer event id.
 */
namespace CrmWebApi.Application.Common.Dtos.Activity
{
    public class CustomEventDTO
    {
        public string Caption { get; set; }
        public int EventID { get; set; }
    }
}
