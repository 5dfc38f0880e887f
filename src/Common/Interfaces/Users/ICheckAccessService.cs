/*
 * Asynchronously checks one named access on a form for a user within a system.
 */
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Interfaces.Users;

public interface ICheckAccessService
{
    Task<bool> CheckAccessAsync(int systemId, int typeFormId, string formName, string accessName, int userId);
}
