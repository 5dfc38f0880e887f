/*
 * Dapper read side for contact relations. It returns a single relation by relation id, or all
 * relations for one contact key. It can also return every relation as
 * GetCRMContactRelationQueryDto rows, a different type from the by-id results.
 */
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Features.CRMContactRelations.Queries;
using CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface ICRMContactRelationDapperRepository : IDapperRepository<GetCRMContactRelationByIdQueryDto>
{
    Task<GetCRMContactRelationByIdQueryDto> GetCRMContactRelationByIdAsync(int id);
    Task<List<GetCRMContactRelationByIdQueryDto>> GetCRMContactRelationByPkfContactAsync(int pkfContact);
    Task<List<GetCRMContactRelationQueryDto>> GetCRMContactRelationAsync();
}
