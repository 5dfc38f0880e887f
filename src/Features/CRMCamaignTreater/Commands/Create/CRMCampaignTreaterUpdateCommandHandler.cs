/*
 * Updates a campaign session and its customer contact from one command, then reconciles the
 * contact's property values (social-media mobiles, phone, email, website), its related persons
 * with their jobs, relations and session links, and finally stores attached files. Steps run in a
 * fixed order, and each is followed by its own awaited Commit, so later steps can read keys
 * created by earlier ones, such as a new contact's PkfContact or a new job's PkfCRMContactJob. All
 * CRM entities go through one unit of work; attached files go through a second one, and all files
 * of a request share one Guid that is then written on the session. The result holds the session
 * key.
 */
using MediatR;
using Resources;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Extensions;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Create
{
    using CRMContact = CrmWebApi.Domain.Entities.CRMContact;
    /// <summary>
    /// Runs through BaseRequestHandler, which calls HandleRequestAsync with the update command; the
    /// Response&lt;int&gt; carries the campaign session key.
    /// </summary>
    public class CRMCampaignTreaterUpdateCommandHandler: BaseRequestHandler<CRMCampaignSessionUpdateCommand, Response<int>>
    {
        /// <summary>
        /// Unit of work for every CRM read and write in this handler, including the final save of
        /// the session's UId.
        /// </summary>
        private readonly ISadraUnitOfWork _unitOfWork;
        /// <summary>
        /// Used only to insert GenDocuments rows; its commits are separate from those of
        /// _unitOfWork.
        /// </summary>
        private readonly IDocumentUnitOfWork _unitOfWorkMain;

        public CRMCampaignTreaterUpdateCommandHandler(ISadraUnitOfWork unitOfWork, IDocumentUnitOfWork unitOfWorkMain)
        {
            _unitOfWork = unitOfWork;
            _unitOfWorkMain = unitOfWorkMain;
        }
        /// <summary>
        /// Both the session and its contact must exist, or an ApplicationException is thrown. The
        /// session check comes before any write; the contact check comes after the session update
        /// has already been committed.
        /// </summary>
        protected override async Task<Response<int>> HandleRequestAsync(CRMCampaignSessionUpdateCommand model, CancellationToken cancellationToken)
        {
           var result = new Response<int>();

            #region update Campaign
            // When no session has this key, the not-found message is formatted with a label and
            // thrown before anything is written.
            var campaignSession = await _unitOfWork.CRMCampaignSessions
              .FindByIdAsync(model.PkfCRMCampaignSession, cancellationToken)
              ?? throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "اطلاعات جلسه کمپین"));

            campaignSession.RequestedService = model.RequestedService;
            // A null ImportanceDegree is stored as 0.
            campaignSession.ImportanceDegree = model.ImportanceDegree ?? 0;
            // Description and Position are packed into one field around a literal "||". For
            // example, "call back" and "manager" give "call back||manager". A null part is
            // concatenated as empty, so a null Position gives "call back||".
            campaignSession.Description = model.Description + "||" + model.Position;
            // The edit date comes from the request's text value through ToMiladiDateFull, not from
            // the server clock.
            campaignSession.EditedDate = model.EditedDateTimeFa.ToMiladiDateFull();
            _unitOfWork.CRMCampaignSessions.Update(campaignSession);
            await _unitOfWork.Commit(cancellationToken);
            #endregion
               
            #region update main contact
            // The contact is found through the session's FkfContact, so the command cannot point
            // the session at another contact.
            var crmContact = await _unitOfWork.CRMContact.GetAll
                .FirstOrDefaultAsync(x => x.PkfContact == campaignSession.FkfContact)
                ?? throw new ApplicationException(string.Format(Messages.Errors.NotFoundObject, "مشتری"));

            // Address and CompanyName overwrite the stored values as given, including nulls.
            crmContact.Address = model.Address;
            crmContact.Name = model.CompanyName;
            _unitOfWork.CRMContact.Update(crmContact);
            await _unitOfWork.Commit(cancellationToken);
            #endregion
            #region Mobiles
            
            // A null list counts as empty. Rows are only ever added here: no existing Telegram or
            // Whatsapp row is updated or removed.
            foreach (var mobile in model?.MobileSocialMedia ?? new List<MobileSocialMediaDto>())
            {
                // Both lookups match customer, property and the exact number, so one number can
                // hold a Telegram row and a Whatsapp row at the same time.
                var crmContactPropertyValueMobileTelegram = await _unitOfWork.CRMContactPropertyValues.GetAll
                 .FirstOrDefaultAsync(x => x.FkfCustomer == crmContact.PkfContact && x.FkfProperty == (int)EContactProperty.Telegram && x.UserValue == mobile.Mobile);

                var crmContactPropertyValueMobileWhatsapp = await _unitOfWork.CRMContactPropertyValues.GetAll
                 .FirstOrDefaultAsync(x => x.FkfCustomer == crmContact.PkfContact && x.FkfProperty == (int)EContactProperty.Whatsapp && x.UserValue == mobile.Mobile);

                // A Telegram row is inserted only when the entry's type is Telegram and no
                // identical row exists. A blank number inserts nothing, though Commit still runs.
                if (crmContactPropertyValueMobileTelegram == null && mobile.SocialMediaType == (int)ESocialMediaType.Telegram)
                {
                    if (!string.IsNullOrWhiteSpace(mobile.Mobile))
                        _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Telegram,
                            mobile.Mobile, null, model.CurrentUser.ToString()));
                    await _unitOfWork.Commit(cancellationToken);
                }

                // Works the same way for Whatsapp. For example, a Whatsapp entry whose number
                // already has only a Telegram row gets a new Whatsapp row.
                if (crmContactPropertyValueMobileWhatsapp == null && mobile.SocialMediaType == (int)ESocialMediaType.Whatsapp)
                {
                    if (!string.IsNullOrWhiteSpace(mobile.Mobile))
                        _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Whatsapp,
                            mobile.Mobile, null, model.CurrentUser.ToString()));
                    await _unitOfWork.Commit(cancellationToken);
                }
            }

            #endregion
            
            #region insert & update PhoneNumber
            // The match is on the exact value, so an existing row is found only when the number is
            // unchanged. A different number adds a new row alongside the old one. AsNoTracking keeps
            // the found row out of the change tracker before the Update below, which is given an
            // object built from the same key.
            var crmContactPropertyValuePhoneNumber = await _unitOfWork.CRMContactPropertyValues.GetAll.AsNoTracking()
                .FirstOrDefaultAsync(x => x.FkfCustomer == crmContact.PkfContact && x.FkfProperty == (int)EContactProperty.Phone && x.UserValue == model.PhoneNumber);

            // When the phone is blank and no row matched, nothing is inserted.
            if (crmContactPropertyValuePhoneNumber == null)
            {
                if (!string.IsNullOrWhiteSpace(model.PhoneNumber))
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Phone,
                        model.PhoneNumber, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            else
            {
                // The found key is passed to CRMContactPropertyValue.Update with the same
                // customer, property and value, so the only new data is the current user's value.
                if (!string.IsNullOrWhiteSpace(model.PhoneNumber))
                    _unitOfWork.CRMContactPropertyValues.Update(CRMContactPropertyValue.Update(crmContactPropertyValuePhoneNumber.PKFPropertyValue , crmContact.PkfContact, (int)EContactProperty.Phone,
                       model.PhoneNumber, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            #endregion
            #region Insert & Update Email
            // Same pattern as the phone: the exact value is matched.
            var crmContactPropertyValueEmail = await _unitOfWork.CRMContactPropertyValues.GetAll.AsNoTracking()
             .FirstOrDefaultAsync(x => x.FkfCustomer == crmContact.PkfContact && x.FkfProperty == (int)EContactProperty.Email && x.UserValue == model.Email);


            // The email follows the phone's rules, including a Commit even when the blank check
            // skips the insert.
            if (crmContactPropertyValueEmail == null)
            {
                if (!string.IsNullOrWhiteSpace(model.Email))
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.Email,
                        model.Email, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(model.Email))
                    _unitOfWork.CRMContactPropertyValues.Update(CRMContactPropertyValue.Update(crmContactPropertyValueEmail.PKFPropertyValue, crmContact.PkfContact, (int)EContactProperty.Email,
                       model.Email, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            #endregion
            #region Insert & Update WebSite

            // Same pattern as the phone: the exact value is matched.
            var crmContactPropertyValueWebSite = await _unitOfWork.CRMContactPropertyValues.GetAll.AsNoTracking()
             .FirstOrDefaultAsync(x => x.FkfCustomer == crmContact.PkfContact && x.FkfProperty == (int)EContactProperty.WebSite && x.UserValue == model.WebSite);

            // The website follows the same rules; a changed address leaves the old row in place.
            if (crmContactPropertyValueWebSite == null)
            {
                if (!string.IsNullOrWhiteSpace(model.WebSite))
                    _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(crmContact.PkfContact, (int)EContactProperty.WebSite,
                        model.WebSite, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(model.WebSite))
                    _unitOfWork.CRMContactPropertyValues.Update(CRMContactPropertyValue.Update(crmContactPropertyValueWebSite.PKFPropertyValue, crmContact.PkfContact, (int)EContactProperty.WebSite,
                       model.WebSite, null, model.CurrentUser.ToString()));
                await _unitOfWork.Commit(cancellationToken);
            }
            #endregion

            #region Insert & Update RelatedPerson

            // A null RelatedPerson list skips this whole section.
            if (model.RelatedPerson != null)
            {
                foreach (var person in model.RelatedPerson)
                {
                    #region Get Exist Related Person


                    // A person is matched against all contacts by exact Name and Family only, not
                    // just those related to this customer. When several contacts share the name,
                    // FirstOrDefaultAsync returns one of them without a stated order.
                    var contacRelatedPerson = await _unitOfWork.CRMContact.GetAll.AsNoTracking()
                    .FirstOrDefaultAsync(x => x.Name == person.Name && x.Family == person.Family);



                    if (contacRelatedPerson == null)
                    {
                        contacRelatedPerson = new CRMContact();

                        // The new Code is the largest numeric Code plus one, computed in memory
                        // over every contact; codes that are not numbers are skipped. For example,
                        // codes "7", "12" and "A3" give "13"; with no numeric code, Max returns
                        // null and the Code is "1".
                        var maxCodeRelated = _unitOfWork.CRMContact.GetAll.AsEnumerable().Max(x => int.TryParse(x.Code, out var code) ? code : (int?)null);
                        contacRelatedPerson.Code = maxCodeRelated == null ? "1" : (maxCodeRelated.Value + 1).ToString();
                        contacRelatedPerson.Name = person.Name;
                        contacRelatedPerson.Family = person.Family;
                        _unitOfWork.CRMContact.Insert(contacRelatedPerson);
                        // This commit comes first because the property values, relation and
                        // session link below read the new contact's PkfContact.
                        await _unitOfWork.Commit(cancellationToken);

                        // The same number is stored twice, once as Mobile and once as MobileSMS.
                        if (!string.IsNullOrWhiteSpace(person.Mobile))
                        {
                            _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(contacRelatedPerson.PkfContact, (int)EContactProperty.Mobile,
                                       person.Mobile, null, model.CurrentUser.ToString()));
                            _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(contacRelatedPerson.PkfContact, (int)EContactProperty.MobileSMS,
                                        person.Mobile, null, model.CurrentUser.ToString()));
                            await _unitOfWork.Commit(cancellationToken);
                        }


                        // The job key stays 0 when Position is null or empty. A whitespace-only
                        // Position is not empty here and goes on to the title lookup.
                        var positionId = 0;
                        if (!string.IsNullOrEmpty(person.Position))
                        {
                            // Any job whose trimmed title equals the trimmed position is reused,
                            // whoever it is linked to.
                            var existContactJob = await _unitOfWork.CRMContactJobs.GetAll.FirstOrDefaultAsync(x => x.Title.Trim() == person.Position.Trim(), cancellationToken);
                            if (existContactJob == null)
                            {
                                var contactJob = new CRMContactJob()
                                {
                                    IsActive = true,
                                    Title = person.Position,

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



                        #region Insert ContactRelation

                        // A new person is always linked as Employee, with the main contact as
                        // parent and the person as child. The active and created dates come from
                        // the server clock.
                        var contactRelation = new CRMContactRelation()
                        {
                            FkfCRMContactRelationType = (int)EContactRelationType.Employee,
                            FkfCRMContactJob = positionId,

                            ActiveFromDate = DateTime.Now,
                            CreatedDate = DateTime.Now,
                            CreatedUserId = model.CurrentUser.Value,
                            FkfContactParent = crmContact.PkfContact,
                            FkfContactChild = contacRelatedPerson.PkfContact
                        };
                        _unitOfWork.CRMContactRelations.Insert(contactRelation);
                        await _unitOfWork.Commit(cancellationToken);
                        #endregion


                        #region Insert Campaign Session Contact

                        // The new person is also attached to this campaign session.
                        var campaignSessionContact = new CRMCampaignSessionContact()
                        {
                            FkfContact = contacRelatedPerson.PkfContact,
                            FkfCRMCampaignSession = campaignSession.PkfCRMCampaignSession
                        };

                        _unitOfWork.CRMCampaignSessionContacts.Insert(campaignSessionContact);
                        await _unitOfWork.Commit(cancellationToken);
                        #endregion

                    }
                    else
                    {

                        // Name and Family are set to the values the lookup matched on, so the
                        // stored names do not change; Update attaches the untracked entity.
                        contacRelatedPerson.Name = person.Name;
                        contacRelatedPerson.Family = person.Family;
                        _unitOfWork.CRMContact.Update(contacRelatedPerson);
                        await _unitOfWork.Commit(cancellationToken);



                        #region Update & Insert Mobile
                        // A blank mobile leaves the person's mobile rows untouched. Each of Mobile
                        // and MobileSMS is matched by exact number, so a changed number adds new
                        // rows beside the old ones.
                        if (!string.IsNullOrWhiteSpace(person.Mobile))
                        {
                            var crmMobilePropertyValue = await _unitOfWork.CRMContactPropertyValues.GetAll.AsNoTracking()
                                .FirstOrDefaultAsync(x => x.UserValue == person.Mobile && x.FkfCustomer == contacRelatedPerson.PkfContact && x.FkfProperty == (int)EContactProperty.Mobile);
                            if (crmMobilePropertyValue != null)
                            {
                                _unitOfWork.CRMContactPropertyValues.Update(CRMContactPropertyValue.Update(crmMobilePropertyValue.PKFPropertyValue, crmMobilePropertyValue.FkfCustomer.Value, (int)EContactProperty.Mobile,
                                  person.Mobile, null, model.CurrentUser.ToString()));
                                await _unitOfWork.Commit(cancellationToken);
                            }
                            else
                            {
                                _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(contacRelatedPerson.PkfContact, (int)EContactProperty.Mobile,
                               person.Mobile, null, model.CurrentUser.ToString()));
                                await _unitOfWork.Commit(cancellationToken);
                            }

                            var crmMobileSmsPropertyValue = await _unitOfWork.CRMContactPropertyValues.GetAll.AsNoTracking()
                                .FirstOrDefaultAsync(x => x.UserValue == person.Mobile && x.FkfCustomer == contacRelatedPerson.PkfContact && x.FkfProperty == (int)EContactProperty.MobileSMS);
                            if (crmMobileSmsPropertyValue != null)
                            {
                                _unitOfWork.CRMContactPropertyValues.Update(CRMContactPropertyValue.Update(crmMobileSmsPropertyValue.PKFPropertyValue, crmMobileSmsPropertyValue.FkfCustomer.Value, (int)EContactProperty.MobileSMS,
                                  person.Mobile, null, model.CurrentUser.ToString()));
                                await _unitOfWork.Commit(cancellationToken);
                            }
                            else
                            {
                                _unitOfWork.CRMContactPropertyValues.Insert(CRMContactPropertyValue.Create(contacRelatedPerson.PkfContact, (int)EContactProperty.MobileSMS,
                                person.Mobile, null, model.CurrentUser.ToString()));
                                await _unitOfWork.Commit(cancellationToken);
                            }

                        }
                        #endregion

                        #region Update & Insert ContactJob
                        var positionId = 0;
                        if (!string.IsNullOrEmpty(person.Position))
                        {
                            // Unlike the new-person branch, a job is reused only if it is already
                            // linked to this person through a relation. Otherwise a new job with
                            // the same title is inserted.
                            var existContactJob = await _unitOfWork.CRMContactJobs.GetAll
                                .FirstOrDefaultAsync(x => x.Title.Trim() == person.Position.Trim()
                                  && x.CRMContactRelations.Any(y => y.FkfContactChild == contacRelatedPerson.PkfContact), cancellationToken);
                            if (existContactJob == null)
                            {
                                var contactJob = new CRMContactJob()
                                {
                                    IsActive = true,
                                    Title = person.Position,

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

                        #endregion

                        #region Update & Insert ContactRelation
                        // Only a relation between this person and this main contact counts. When
                        // one is found, its job key is overwritten with positionId, which is 0
                        // when Position is empty.
                        var contactRelation = await _unitOfWork.CRMContactRelations.GetAll.AsNoTracking()
                            .FirstOrDefaultAsync(x => x.FkfContactChild == contacRelatedPerson.PkfContact
                            && x.FkfContactParent == crmContact.PkfContact);
                        if (contactRelation == null)
                        {
                            contactRelation = new CRMContactRelation()
                            {
                                FkfCRMContactRelationType = (int)EContactRelationType.Employee,
                                FkfCRMContactJob = positionId,
                                ActiveFromDate = DateTime.Now,
                                CreatedDate = DateTime.Now,
                                CreatedUserId = model.CurrentUser.Value,
                                FkfContactParent = crmContact.PkfContact,
                                FkfContactChild = contacRelatedPerson.PkfContact
                            };
                            _unitOfWork.CRMContactRelations.Insert(contactRelation);
                            await _unitOfWork.Commit(cancellationToken);
                        }
                        else
                        {
                            // The relation was loaded without tracking and is then passed whole to
                            // Update, so its type, dates and creator keep the loaded values.
                            contactRelation.FkfCRMContactJob = positionId;
                            contactRelation.EditedDate = DateTime.Now;
                            contactRelation.EditedUserId = model.CurrentUser.Value;
                            _unitOfWork.CRMContactRelations.Update(contactRelation);
                            await _unitOfWork.Commit(cancellationToken);

                        }
                        #endregion

                        #region  Insert CampaignSessionContact
                        // The session link is added only when missing, so running the command
                        // again for an existing person adds no duplicate link.
                        var campaignSessionContact = await _unitOfWork.CRMCampaignSessionContacts.GetAll.AsNoTracking()
                            .FirstOrDefaultAsync(x => x.FkfContact == contacRelatedPerson.PkfContact
                            && x.FkfCRMCampaignSession == campaignSession.PkfCRMCampaignSession);

                        if (campaignSessionContact == null)
                        {

                            campaignSessionContact = new CRMCampaignSessionContact()
                            {
                                FkfContact = contacRelatedPerson.PkfContact,
                                FkfCRMCampaignSession = campaignSession.PkfCRMCampaignSession
                            };

                            _unitOfWork.CRMCampaignSessionContacts.Insert(campaignSessionContact);
                            await _unitOfWork.Commit(cancellationToken);
                        }
                        #endregion
                    }

                    #endregion


                }

            }
            #endregion
            #region ِسع مدارک
            
                // A null or empty AttachFile list skips the section, and the session's UId stays
                // unchanged.
                if (model.AttachFile?.Count > 0)
                {
                    // All files in this request share one Guid, which is then written on the
                    // session to tie them to it.
                    var newId = Guid.NewGuid();
                    foreach (var item in model.AttachFile)
                    {
                        // FileSize is the decoded byte count; for example, 8 base64 characters
                        // without padding decode to 6 bytes. Text that is not valid base64 makes
                        // Convert.FromBase64String throw FormatException.
                        var attachFile = new GenDocument()
                        {
                            DocumentType = item.FileName,
                            UId = newId,
                            FileScan = Convert.FromBase64String(item.FileData),
                            FileSize = Convert.FromBase64String(item.FileData).Length,
                            FkfDocumentReference = campaignSession.PkfCRMCampaignSession,
                            Memo = $"اطلاعات جلسه کمپین با شناسه {campaignSession.PkfCRMCampaignSession} ثبت گردید",
                            FileExt = item.FileExtension,
                            DocumentReferenceTableName = "CRMCampaignSession",
                        };
                        // Each file is committed on the document unit of work before the next one
                        // is built.
                        _unitOfWorkMain.GenDocuments.Insert(attachFile);
                        await _unitOfWorkMain.Commit(cancellationToken);
                    }
                // UId is set on the session object loaded at the start and followed by a commit on
                // _unitOfWork, with no further Update call.
                campaignSession.UId = newId;
                await _unitOfWork.Commit(cancellationToken);
            }
            #endregion

            // The result carries the key of the session that was loaded at the start.
            result.Data = campaignSession.PkfCRMCampaignSession;
            return result;
        }


    }
}
