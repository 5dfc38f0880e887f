/*
 * Contract for activity status steps. It saves a status for a given user, checks a milestone for a
 * status, and reads the next process level and the custom events for a level id.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Dtos.ActivityStatus;

namespace CrmWebApi.Application.Common.Interfaces.ActivityStatus
{
    public interface IActivityStatusService
    {
        Response<long> Save(ActivityStatusDTO actStatus, int UserID);
        Response<bool> CheckStateMilestone(ActivityStatusDTO dto);
        Response<ProcessLevelDTO> getNextLevel(int LevelID);
        Response<List<CustomEventDTO>> getCustomEvent(int LevelID);
    }
}
