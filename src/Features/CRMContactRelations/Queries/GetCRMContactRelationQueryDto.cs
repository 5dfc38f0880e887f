/*
 * Gives the list query its own row type with the same members.
 */
namespace CrmWebApi.Application.Features.CRMContactRelations.Queries
{
    public class GetCRMContactRelationQueryDto : GetCRMContactRelationByIdQueryDto {  }
}
