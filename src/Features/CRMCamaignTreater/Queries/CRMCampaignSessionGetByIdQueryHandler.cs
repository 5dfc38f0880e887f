/*
 * Loads one campaign session by its key and turns it into a detail DTO for display or editing. A
 * missing session ends the request early with a not-found error; otherwise separate queries fetch
 * the session's contacts, its documents, the session's own contact and that contact's email,
 * phone, website, WhatsApp and Telegram values. The results are copied into the DTO, with empty
 * strings or zero standing in for missing values. Documents become base64 attachments and related
 * contacts are added only where a contact relation exists.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Features;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Extensions;
using RavandEngine.Application.Dtos.AttachFile;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

public class CRMCampaignSessionGetByIdQueryHandler : BaseRequestHandler<CRMCampaignSessionGetByIdQuery, Response<CampaignSessionGetByIdItemDto>>
    {
        /// <summary>
        /// Serves every session, contact, property value and relation query in this handler.
        /// </summary>
        private readonly ISadraUnitOfWork _unitOfWork;
    /// <summary>
    /// Serves only the GenDocuments lookup, which is kept apart from the session data.
    /// </summary>
    private readonly IDocumentUnitOfWork _unitOfWorkMain;

    public CRMCampaignSessionGetByIdQueryHandler(ISadraUnitOfWork unitOfWork, IDocumentUnitOfWork unitOfWorkMain)
        {
            _unitOfWork = unitOfWork;
        _unitOfWorkMain = unitOfWorkMain;
    }
        protected override async Task<Response<CampaignSessionGetByIdItemDto>> HandleRequestAsync(CRMCampaignSessionGetByIdQuery model, CancellationToken cancellationToken)
        {

            var response = new Response<CampaignSessionGetByIdItemDto>();

        // A null result is handled as an error response rather than an exception, so later lines
        // can read campaignSession without checks.
        var campaignSession =await _unitOfWork.CRMCampaignSessions.GetAll.Include(x=>x.CRMCampaign).FirstOrDefaultAsync(x=>x.PkfCRMCampaignSession==model.PkfCRMCampaignSession);
        if (campaignSession == null)
            return new Response<CampaignSessionGetByIdItemDto>(null, new List<string> { string.Format(Messages.Errors.NotFoundObject, "اطلاعات جلسه کمپین") });

        // Each contact's property values are loaded with it, so the mobile lookup further down
        // runs in memory without another query per contact.
        var campaignSessionContacts = await _unitOfWork.CRMCampaignSessionContacts.GetAll.Include(x => x.CRMContact)
            .ThenInclude(x => x.CRMContactPropertyValues).Where(x => x.FkfCRMCampaignSession == model.PkfCRMCampaignSession).ToListAsync();

        // Documents are matched on the session's UId, not on its key; a session without a UId has none.
        var campaignSessionDocument = await _unitOfWorkMain.GenDocuments.GetAll.Where(x => campaignSession.UId != null && x.UId == campaignSession.UId).ToListAsync();

        // The session's contact may be absent; the DTO mapping then falls back to empty Address
        // and CompanyName.
        var contact = await _unitOfWork.CRMContact.GetAll
            .FirstOrDefaultAsync((x) => x.PkfContact == campaignSession.FkfContact);
    

        // The descending key order makes FirstOrDefault pick the value with the highest key; with
        // email values keyed 5 and 9, the one keyed 9 is used. Phone and website are chosen the
        // same way.
        var emailPropertyValue = await _unitOfWork.CRMContactPropertyValues.GetAll.Include(x => x.CRMContactProperty).OrderByDescending(x => x.PKFPropertyValue)
            .FirstOrDefaultAsync(x => x.FkfCustomer == campaignSession.FkfContact && x.CRMContactProperty.PKFProperty == (int)EContactProperty.Email);
        // Unlike email and phone, every WhatsApp and Telegram value is kept, each becoming its own
        // MobileSocialMedia entry.
        var whatsappPropertyValues = await _unitOfWork.CRMContactPropertyValues.GetAll
            .Include(x => x.CRMContactProperty)
            .Where(x => x.FkfCustomer == campaignSession.FkfContact && x.CRMContactProperty.PKFProperty == (int)EContactProperty.Whatsapp).ToListAsync<CRMContactPropertyValue>();
        var telegramPropertyValues = await _unitOfWork.CRMContactPropertyValues.GetAll
            .Include(x => x.CRMContactProperty)
            .Where(x => x.FkfCustomer == campaignSession.FkfContact && x.CRMContactProperty.PKFProperty == (int)EContactProperty.Telegram).ToListAsync<CRMContactPropertyValue>();
        var phoneNumberPropertyValue = await _unitOfWork.CRMContactPropertyValues.GetAll.Include(x => x.CRMContactProperty)
            .OrderByDescending(x => x.PKFPropertyValue)
            .FirstOrDefaultAsync(x => x.FkfCustomer == campaignSession.FkfContact && x.CRMContactProperty.PKFProperty == (int)EContactProperty.Phone);

        var propertyValueWebsite = await _unitOfWork.CRMContactPropertyValues.GetAll.Include(x => x.CRMContactProperty)
            .OrderByDescending(x => x.PKFPropertyValue)
            .FirstOrDefaultAsync((CRMContactPropertyValue x) => x.FkfCustomer == campaignSession.FkfContact && x.CRMContactProperty.PKFProperty == (int)EContactProperty.WebSite);
        // Position is set to an empty string here and for every related person, since no source
        // value is read for it.
        response.Data = new CampaignSessionGetByIdItemDto
            {
                Address = contact?.Address ?? string.Empty,
                CompanyName = contact?.Name ?? string.Empty,
                CreatedDateTimeFa = campaignSession?.CreatedDate?.ToShansiDate() ?? string.Empty,
                CurrentUser = campaignSession?.CreatedUserId ?? 0,
                Description = campaignSession?.Description ?? string.Empty,
                Email = emailPropertyValue?.UserValue ?? string.Empty,
                FkfCampaign = campaignSession?.FkfCampaign??0,
                ImportanceDegree = campaignSession?.ImportanceDegree ?? 0,
                PhoneNumber = phoneNumberPropertyValue?.UserValue ?? string.Empty,
                WebSite = propertyValueWebsite?.UserValue ?? string.Empty,
                RequestedService = campaignSession?.RequestedService ?? string.Empty,
                Position = string.Empty,



            };
        foreach (var gd in campaignSessionDocument)
        {
            
            // A new Guid is made on each call, so attachment Ids differ between two reads of the
            // same session. FileName is filled from the document type, not from a stored file
            // name.
            var attachFile = new AttachFileRequestDto()
            {
                FileData = System.Convert.ToBase64String(gd.FileScan),
                FileExtension = gd.FileExt,
                FileName = gd.DocumentType,
                Id = Guid.NewGuid()
            };
            // The null-conditional Add skips the attachment silently if the DTO leaves AttachFile
            // null; the same holds for MobileSocialMedia and RelatedPerson below.
            response.Data.AttachFile?.Add(attachFile);
        }
        foreach (var item in whatsappPropertyValues)
        {
            var dto = new MobileSocialMediaDto()
            {
                Mobile = item.UserValue, SocialMediaType = item.FkfProperty ?? 0
            };
            response.Data.MobileSocialMedia?.Add(dto);

        }
        foreach (var item in telegramPropertyValues)
        {
            var dto = new MobileSocialMediaDto()
            {
                Mobile = item.UserValue,
                SocialMediaType = item.FkfProperty ?? 0
            };
            response.Data.MobileSocialMedia?.Add(dto);

        }
        foreach (var rc in campaignSessionContacts)
        {
            // One relation query runs per session contact; a contact that is not the child in any
            // relation is left out of RelatedPerson.
            var contactRelation = await _unitOfWork.CRMContactRelations.GetAll
                .FirstOrDefaultAsync((CRMContactRelation x) => x.FkfContactChild == rc.FkfContact);
            if (contactRelation != null)
            {
                var dto = new RelatedPersonDto
                {
                    Name = rc.CRMContact?.Name,
                    Family = rc.CRMContact?.Family,
                    Mobile = rc.CRMContact?.CRMContactPropertyValues?.FirstOrDefault((CRMContactPropertyValue x) => x.FkfCustomer == rc.FkfContact && x.FkfProperty == (int)EContactProperty.Mobile)?.UserValue,
                    Position = string.Empty
                };
                response.Data.RelatedPerson?.Add(dto);
            }
        }


        return  response;
    }
}
