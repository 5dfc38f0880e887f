/*
 * Declares one async save of a trust process model that returns an int and takes a cancellation
 * token.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalTrusts;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface ISalTrustService
{
    Task<int> SaveProcess(TrustSaveToProcessModel model, CancellationToken cancellation);
}
