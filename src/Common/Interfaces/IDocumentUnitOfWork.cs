/*
 * Adds one repository, for GenDocument entities, to the shared IUnitOfWork contract.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces;
public interface IDocumentUnitOfWork : IUnitOfWork
{
    IRepository<GenDocument> GenDocuments { get; }
}
