/*
 * Reports the maximum file size as a nullable int; the call is asynchronous and cancellable.
 */
using CrmWebApi.Domain.Entities;
using Microsoft.Extensions.DependencyInjection;

public interface IGeneralService
{
    Task<int?> GetMaxSizeFile(CancellationToken cancellationToken = default);
}
