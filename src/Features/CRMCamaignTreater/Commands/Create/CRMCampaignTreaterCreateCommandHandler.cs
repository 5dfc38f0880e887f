/*
 * Creates a company contact from the request and records its phone, email and website as property
 * values. It then creates a campaign session for that contact and adds WhatsApp and Telegram
 * numbers. Each related person becomes a contact with a mobile, a job, an employee relation and a
 * link to the session, and the company is then linked to the session too. Attached files go
 * through a second unit of work and are tied to the session by a shared Guid. The handler starts a
 * transaction on the main unit of work and calls Commit after each insert, so later rows can read
 * the keys of earlier ones. It ends by returning the new session key.
 */
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Extensions;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Create;
using CRMContact = CrmWebApi.Domain.Entities.CRMContact;

public class CRMCampaignTreaterCreateCommandHandler : BaseRequestHandler<CRMCampaignSessionCreateCommand, Response<int>>
{
    #region constructor

    /// <summary>
    /// Main unit of work: every contact, session, job and relation row, plus the transaction, goes
    /// through it.
    /// </summary>
    private readonly ISadraUnitOfWork _unitOfWork;
    /// <summary>
    /// Used only to store the attached files as GenDocument rows.
    /// </summary>
    private readonly IDocumentUnitOfWork _unitOfWorkMain;

    public CRMCampaignTreaterCreateCommandHandler(ISadraUnitOfWork unitOfWork, IDocumentUnitOfWork unitOfWorkMain)
    {
        _unitOfWork = unitOfWork;
        _unitOfWorkMain = unitOfWorkMain;
    }

    #endregion constructor

    /// <summary>
    /// Returns a Response whose Data is the key of the new campaign session. CurrentUser must be
    /// set, because its Value is read for the session and for each relation.
    /// </summary>
    protected override async Task<Response<int>> HandleRequestAsync(CRMCampaignSessionCreateCommand model, CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        // The transaction opened here is closed only by CommitTransaction at the end. The Commit
        // calls in between save each step within it.
        await _unitOfWork.BeginTransaction(cancellationToken);
        //----------------------------------------------add to contact --------------------------------------------------

        CRMContact crmContact = new CRMContact
        {
            Name = model.CompanyName,
            Address=model.Address,
        };
        // Finds the next contact code by loading every contact, parsing each Code as an int, and
        // ignoring codes that don't parse. For example, codes "7", "x" and "12" give 12, so the
        // new code is "13". With no numeric codes, Max on the nullable sequence returns null and
        // the code becomes "1".
        var maxCode = _unitOfWork.CRMContact.GetAll.AsEnumerable().Max(x => int.TryParse(x.Code, out var code) ? code : (int?)null);
        crmContact.Code = maxCode == null ? "1" : (maxCode.Value + 1).ToString();
        _unitOfWork.CRMContact.Insert(crmContact);
        // The property values below use crmContact.PkfContact, so the contact is committed first.
        await _unitOfWork.Commit(cancellationToken);
        //------------------------------------------------add to PlaceInfo-------------------------------------------------
        if (!string.IsNullOrWhiteSpace(model.PhoneNumber))
            _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Phone, model.PhoneNumber, createdUserId: model.CurrentUser.ToString()));
        // Each field is stored only if it isn't blank. The user id is stored as the text of
        // CurrentUser.
        if (!string.IsNullOrWhiteSpace(model.Email))
            _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Email, model.Email, createdUserId: model.CurrentUser.ToString()));
        if (!string.IsNullOrWhiteSpace(model.WebSite))
            _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.WebSite, model.WebSite, createdUserId: model.CurrentUser.ToString()));
        // Saves the phone, email and website values in a single Commit.
        await _unitOfWork.Commit(cancellationToken);
        //------------------------------------------------add to campaign session-------------------------------------------------

        CRMCampaignSession campaignSession = new CRMCampaignSession
        {
            FkfContact = crmContact.PkfContact,
            FkfCampaign = model.FkfCampaign,
            RequestedService = model.RequestedService,
           ImportanceDegree=model.ImportanceDegree==null?0: model.ImportanceDegree.Value,
            Description = model.Description + "||" + model.Position,
            CreatedDate=model.CreatedDateTimeFa.ToMiladiDateFull(),
            CreatedUserId=model.CurrentUser.Value,
            EditedUserId=null,  
            EditedDate=null,
        };
        // The session takes ImportanceDegree 0 when none is sent. Its Description joins the
        // description and position with "||": "Call back" and "Manager" give "Call back||Manager".
        // CreatedDate is converted from the request's text date, and the edit fields start null.
        _unitOfWork.CRMCampaignSessions.Insert(campaignSession);
        // Committed before the loops below, because session contacts and documents refer to
        // PkfCRMCampaignSession.
        await _unitOfWork.Commit(cancellationToken);


        ////-----------------------------------add Mobile Social Media ----------------------------------------------
        if (model.MobileSocialMedia != null && model.MobileSocialMedia.Count > 0)
        {
            // Each entry is checked against both types. Only WhatsApp and Telegram entries with a
            // non-blank Mobile are stored, and any other type is ignored.
            foreach (var socialMedia in model.MobileSocialMedia)
            {
                #region Whats App
                if (!String.IsNullOrWhiteSpace(socialMedia.Mobile) && socialMedia.SocialMediaType == (int)ESocialMediaType.Whatsapp)//Whats App
                {
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create
                        (crmContact.PkfContact, (int)EContactProperty.Whatsapp, socialMedia.Mobile,
                            createdUserId: model.CurrentUser.ToString()));
                    await _unitOfWork.Commit(cancellationToken);
                }
                #endregion

                #region Telegram
                if (!String.IsNullOrWhiteSpace(socialMedia.Mobile) && socialMedia.SocialMediaType == (int)ESocialMediaType.Telegram)//Telegram
                {
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create
                        (crmContact.PkfContact, (int)EContactProperty.Telegram, socialMedia.Mobile,
                            createdUserId: model.CurrentUser.ToString()));
                    await _unitOfWork.Commit(cancellationToken);
                }
                #endregion

            }
        }

        //----------------------------------------------add to contact related ------------------------------------------------
        if (model.RelatedPerson != null)
        {
            // For each related person, a new contact gets the next free numeric code. The code is
            // recomputed after the previous commit, so if the company got "13", the first person
            // gets "14" and the next "15".
            foreach (var person in model.RelatedPerson)
            {
                CRMContact crmContactRelated = new CRMContact
                {
                    Name = person.Name,
                    Family = person.Family,
                };
                var maxCodeRelated = _unitOfWork.CRMContact.GetAll.AsEnumerable().Max(x => int.TryParse(x.Code, out var code) ? code : (int?)null);
                crmContactRelated.Code = maxCodeRelated == null ? "1" : (maxCodeRelated.Value + 1).ToString();
                _unitOfWork.CRMContact.Insert(crmContactRelated);
                // The person's key is needed for the mobile values, the relation and the session
                // link below.
                await _unitOfWork.Commit(cancellationToken);
                //------------------------------------------------add to PlaceInfo-------------------------------------------------
                if (!string.IsNullOrWhiteSpace(person.Mobile))
                {
                    // The same mobile number is stored twice, once as Mobile and once as
                    // MobileSMS.
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContactRelated.PkfContact, (int)EContactProperty.Mobile, person.Mobile, createdUserId: model.CurrentUser.ToString()));
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContactRelated.PkfContact, (int)EContactProperty.MobileSMS, person.Mobile, createdUserId: model.CurrentUser.ToString()));
                    await _unitOfWork.Commit(cancellationToken);
                }
                //------------------------------------------------add to Job-------------------------------------------------
                int positionId = 0;
                // positionId stays 0 when the person has no position, and the relation is then
                // saved with job key 0. A whitespace-only position passes this check and is
                // trimmed to an empty title for matching.
                if (!String.IsNullOrEmpty(person.Position))
                {
                    // Job titles are matched after trimming both sides. The first match is reused;
                    // otherwise a new active job is created and committed to get its key.
                    var existContactJob = await _unitOfWork.CRMContactJobs.GetAll.FirstOrDefaultAsync(x => x.Title.Trim() == person.Position.Trim(), cancellationToken);
                    if (existContactJob == null)
                    {
                        CRMContactJob contactJob = new CRMContactJob()
                        {
                            IsActive = true,
                            Title = person.Position
                        };
                        _unitOfWork.CRMContactJobs.Insert(contactJob);
                        await _unitOfWork.Commit(cancellationToken);
                        positionId = contactJob.PkfCRMContactJob;
                    }
                    else
                    {
                        positionId = existContactJob.PkfCRMContactJob;
                    }

                }
                //------------------------------------------------add to contact relation-------------------------------------------------
                CRMContactRelation contactRelation = new CRMContactRelation
                {
                    FkfCRMContactRelationType = (int)EContactRelationType.Employee,
                    FkfCRMContactJob = positionId,
                    ActiveFromDate = DateTime.Now,
                    CreatedDate = DateTime.Now,
                    CreatedUserId = model.CurrentUser.Value,
                    FkfContactParent = crmContact.PkfContact,
                    FkfContactChild = crmContactRelated.PkfContact,
                };
                // Links the company as parent and the person as child with the Employee relation
                // type. Both dates are set to the server's local time.
                _unitOfWork.CRMContactRelations.Insert(contactRelation);
                await _unitOfWork.Commit(cancellationToken);
                //---------------------------------------add contact to CampaignSessionContacts--------------------------------------------------
                CRMCampaignSessionContact campaignSessionContact = new CRMCampaignSessionContact()
                {
                    FkfContact = crmContactRelated.PkfContact,
                    FkfCRMCampaignSession = campaignSession.PkfCRMCampaignSession
                };
                // Each related person is added to the session's contacts.
                _unitOfWork.CRMCampaignSessionContacts.Insert(campaignSessionContact);
                await _unitOfWork.Commit(cancellationToken);

            }
        }
        //----------------------------------------------add position to CRMContactJob --------------------------------------------------
        int positionIdParent = 0;
        // Applies the same trimmed lookup-or-create used for related persons to the company's own
        // position.
        if (!String.IsNullOrEmpty(model.Position))
        {
            var existContactJobParent = await _unitOfWork.CRMContactJobs.GetAll.FirstOrDefaultAsync(x => x.Title.Trim() == model.Position.Trim(), cancellationToken);
            if (existContactJobParent == null)
            {
                CRMContactJob contactJob = new CRMContactJob()
                {
                    IsActive = true,
                    Title = model.Position
                };
                _unitOfWork.CRMContactJobs.Insert(contactJob);
                await _unitOfWork.Commit(cancellationToken);
                positionIdParent = contactJob.PkfCRMContactJob;
            }
            else
            {
                positionIdParent = existContactJobParent.PkfCRMContactJob;
            }
        }
        //--------------------------------------add contact to CampaignSessionContacts-------------------------------------------------
        CRMCampaignSessionContact campaignSessionContactParent = new CRMCampaignSessionContact()
        {
            FkfContact = crmContact.PkfContact,
            FkfCRMCampaignSession = campaignSession.PkfCRMCampaignSession
        };
        // The company itself is added to the session's contacts after all related persons.
        _unitOfWork.CRMCampaignSessionContacts.Insert(campaignSessionContactParent);
        await _unitOfWork.Commit(cancellationToken);

        //------------------------------------------------add to file-------------------------------------------------
        if (model.AttachFile?.Count > 0)
        {
            // One Guid is shared by every file in this request and is later stored on the session
            // as its UId.
            Guid newId = Guid.NewGuid();
            foreach (var item in model.AttachFile)
            {
                // FileData is Base64 text; four Base64 characters decode to three bytes, and
                // FileSize is the decoded byte length. Text that isn't valid Base64 makes
                // Convert.FromBase64String throw a FormatException. Each document points back to
                // the session by its key and the table name "CRMCampaignSession", and Memo writes
                // the session key into its text.
                GenDocument attachFile = new GenDocument
                {
                    DocumentType = item.FileName,
                    UId = newId,
                    FileScan = Convert.FromBase64String(item.FileData),
                    FileSize = Convert.FromBase64String(item.FileData).Length,
                    FkfDocumentReference = campaignSession.PkfCRMCampaignSession,
                    Memo = $"اطلاعات جلسه کمپین با شناسه {campaignSession.PkfCRMCampaignSession} ثبت گردید",
                    FileExt = item.FileExtension,
                    DocumentReferenceTableName = "CRMCampaignSession"

                };
                _unitOfWorkMain.GenDocuments.Insert(attachFile);
                // Each document is committed on its own through the document unit of work, not the
                // main one.
                await _unitOfWorkMain.Commit(cancellationToken);
            }
            // Writes the shared Guid onto the session that was already inserted, and the following
            // Commit saves the change.
            campaignSession.UId = newId;
            await _unitOfWork.Commit(cancellationToken);
        }
        // Ends the main transaction after every step has been committed.
        await _unitOfWork.CommitTransaction(cancellationToken);
        // The session key was set when the session was committed earlier in this method.
        result.Data= campaignSession.PkfCRMCampaignSession;

        return result;
    }
}
