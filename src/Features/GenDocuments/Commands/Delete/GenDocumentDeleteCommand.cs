/*
 * Carries the UID of the documents to delete. It is set only through the constructor because the
 * property has no setter.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;
using System;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Delete
{
    public class GenDocumentDeleteCommand : IRequest<Response<int>>
    {


        public GenDocumentDeleteCommand(Guid UID)
        {
            this.UID = UID;
        }

        public Guid UID { get; }
    }
}
