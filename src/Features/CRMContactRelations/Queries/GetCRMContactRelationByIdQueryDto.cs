/*
 * Holds a contact relation's base fields, extended with its key, its type and job titles, the
 * creator and editor names, and the parent and child contact names.
 */
using CrmWebApi.Application.Common.Dtos.CrmContactRelations;


namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    public class GetCRMContactRelationByIdQueryDto : CRMContactRelationBase
    {
        public int? PkfCRMContactRelation { get; set; }
        public string? RelationTypeTitle { get; set; }
        public string? ContactJobTitle { get; set; }
        public string? CreatorName { get; set; }
        public string? EditorName { get; set; }
        public string? ParentName { get; set; }
        public string? ChildName { get; set; }

    }
}
