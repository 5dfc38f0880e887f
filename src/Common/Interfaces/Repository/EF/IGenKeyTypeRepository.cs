/*
 * Repository for GenKeyType rows with no members beyond IRepository.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Repository.EF;

public interface IGenKeyTypeRepository : IRepository<GenKeyType>
{
}
