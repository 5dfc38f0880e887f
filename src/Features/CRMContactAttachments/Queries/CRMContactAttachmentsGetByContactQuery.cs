/*
 * Declares a MediatR request that carries a contact id and expects a Response holding a list of
 * attachment DTOs.
 */
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContactAttachments;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.CRMContactAttachments.Queries
{
    /// <summary>
    /// The single contactId selects whose attachments are wanted.
    /// </summary>
    public record CRMContactAttachmentsGetByContactQuery(int contactId) : IRequest<Response<List<CRMContactAttachmentsGetListDto>>>;
}
