using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces;

/// <summary>
/// The unit of work most handlers take: every ISylerioUnitOfWork member plus the contacts' tree access.
/// </summary>
public interface ISadraUnitOfWork : ISylerioUnitOfWork
{
    IRepository<ACTProcess> ACTProcess { get; }
    IRepository<ACTActStatusHistory> ACTActStatusHistory { get; }
    IRepository<ContactTreeDataInfo> ContactTreeDataInfo { get; }
    IRepository<global::General.Entity.Treater> Treaters { get; }
}
