/*
 * Answers one access check for a GetSecurityDto and returns a Response-wrapped bool.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Base;

namespace CrmWebApi.Application.Common.Interfaces.Services.Public;

public interface ISecurityService
{
    Response<bool> GetAccess(GetSecurityDto dto);
}
