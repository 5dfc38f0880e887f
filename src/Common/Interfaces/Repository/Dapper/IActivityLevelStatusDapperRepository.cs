/*
 * Dapper repository for ActivityLevelStatusDto rows. It adds one query that returns all levels and
 * states of an activity, given the activity key.
 */
using System.Threading.Tasks;
using CleanArchitecture.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Dtos.ACTKartable;
using CrmWebApi.Application.Common.Dtos.Menus;

namespace CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

public interface IActivityLevelStatusDapperRepository : IDapperRepository<ActivityLevelStatusDto>
{
    Task<List<ActivityLevelStatusDto>> GetAllLevelsAndStatesOfActivity(int pkfActivity);
}
