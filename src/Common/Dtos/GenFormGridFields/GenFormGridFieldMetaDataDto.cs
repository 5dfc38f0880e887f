/*
 * Holds the metadata for one form grid: its id, a JSON text, object parameters, tab, form and grid
 * names, and two nullable foreign keys.
 */
namespace CrmWebApi.Application.Common.Dtos.GenFormGridFields
{
    public class GenFormGridFieldMetaDataDto
    {
        public int? formGridId { get; set; }
        public string objParams { get; set; }
        public string json { get; set; }
        public string tabId { get; set; }
        public string formName { get; set; }
        public int? fkfSystem { get; set; }
        public int? fkfTypeForm { get; set; }
        public string gridName { get; set; }
    }
}
