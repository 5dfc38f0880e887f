/*
 * Holds one row of the SMS listing: a contact id and name, plus that contact's job and relation
 * titles joined with " , ".
 */
namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    public class GetCRMContactRelationByIdForSmsQueryDto
    {
        public int? FkfContact { get; set; }
        public string? RelationTypeTitle { get; set; }
        public string? ContactJobTitle { get; set; }
        public string? ContactName { get; set; }
    }
}
