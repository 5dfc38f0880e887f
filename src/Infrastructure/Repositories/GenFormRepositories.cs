/*
 * Binds three form-related entities to the generic EF repository. Each interface thereby gets the
 * shared query, find, insert, update and delete operations over its own table.
 */
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Repositories;

public class GenFormFilterRepository(CrmDbContext context) : Repository<GenFormFilter>(context), IGenFormFilterRepository;

public class GenKeyTypeRepository(CrmDbContext context) : Repository<GenKeyType>(context), IGenKeyTypeRepository;

public class GenFormGridFieldRepository(CrmDbContext context) : Repository<GenFormGridField>(context), IGenFormGridFieldRepository
{
    public Task<List<GenFormGridField>> GetByGridId(int? gridId, int? userId, CancellationToken cancellationToken)
        => throw new NotSupportedException();
}
