/*
 * Wraps a GenDocumentCreateDto as a MediatR request whose handler answers with an int wrapped in a
 * Response.
 */
using System.ComponentModel.DataAnnotations;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenDocuments;
using MediatR;

namespace CrmWebApi.Application.Features.GenDocuments.Commands.Create
{
    public class GenDocumentCreateCommand : IRequest<Response<int>>
    {
        /// <summary>
        /// Private, so code outside the class cannot build a command without a DTO.
        /// </summary>
        private GenDocumentCreateCommand()
        {
        }

        public GenDocumentCreateCommand(GenDocumentCreateDto genDocumentCreateDto)
        {
            GenDocumentCreateDto = genDocumentCreateDto;
        }

        /// <summary>
        /// The private setter means the DTO is fixed once the public constructor has run.
        /// </summary>
        public GenDocumentCreateDto GenDocumentCreateDto { get; private set; }
    }
}
