/*
 * Returns one contact's attachments, each with the titles of its attachment group and its security
 * level, both looked up in the same base-info table. The handler composes a single query that
 * left-joins attachments to base-info twice and projects each row into a list DTO. It then filters
 * by contact, runs the query and wraps the list in a Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContactAttachments;
using CrmWebApi.Application.Common.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMContactAttachments.Queries;

public class CRMContactAttachmentsGetByContactQueryHandler : BaseRequestHandler<CRMContactAttachmentsGetByContactQuery, Response<List<CRMContactAttachmentsGetListDto>>>
{
    /// <summary>
    /// Gives access to both the attachment set and the base-info set that the query joins.
    /// </summary>
    private readonly ISadraUnitOfWork _unitOfWork;

    public CRMContactAttachmentsGetByContactQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) 
        : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<CRMContactAttachmentsGetListDto>>> HandleRequestAsync(
        CRMContactAttachmentsGetByContactQuery input, 
        CancellationToken cancellationToken)
    {
        // Both joins are left joins through DefaultIfEmpty, so an attachment with no matching
        // group or security row is still returned.
        var attachmentsQuery = from attch in _unitOfWork.CRMContactAttachments.GetAll
                               join attachGroupInfo in _unitOfWork.PayTblBaseInfo.GetAll on attch.FkfAttachGroup equals attachGroupInfo.Pkid into attachGroupJoin
                               from attachGroup in attachGroupJoin.DefaultIfEmpty()
                               join securityInfo in _unitOfWork.PayTblBaseInfo.GetAll on attch.FkfSecurity equals securityInfo.Pkid into securityJoin
                               from security in securityJoin.DefaultIfEmpty()
                               select new CRMContactAttachmentsGetListDto
                               {
                                   PkfAttachment = attch.PkfAttachment,
                                   FkfContact = attch.FkfContact,
                                   FkfAttachGroup = attch.FkfAttachGroup,
                                   FkfSecurity = attch.FkfSecurity,
                                   FileName = attch.FileName,
                                   Memo = attch.Memo,
                                   FldAdder = attch.FldAdder,
                                   FldAddDate = attch.FldAddDate,
                                   FldEditor = attch.FldEditor,
                                   FldEditDate = attch.FldEditDate,
                                   AttachGroupTitle = attachGroup.FldTitle,
                                   SecurityTitle = security.FldTitle
                               };

        // The filter is composed onto the projected query before ToListAsync runs, so it is sent
        // to the database with the joins. A contact with no attachments yields an empty list.
        var attachments = await attachmentsQuery
            .Where(x => x.FkfContact == input.contactId) // فیلتر کردن بر اساس contactId
            .ToListAsync();

        // The list is returned in the Response wrapper.
        return new Response<List<CRMContactAttachmentsGetListDto>>(attachments);
    }
}
