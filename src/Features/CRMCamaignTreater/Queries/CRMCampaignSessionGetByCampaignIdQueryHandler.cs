/*
 * Builds the Excel rows for one campaign's sessions by joining each session to its contact and
 * pulling phone, email and website from the contact property values. It then shapes and dates the
 * rows in memory. The whole select runs as one database query, and only the final projection to
 * the DTO happens after ToListAsync.
 */
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Domain.Extensions;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Queries;

/// <summary>
/// The company's phone, email and website are its latest values of properties 1, 4 and 5.
/// </summary>
public class CRMCampaignSessionGetByCampaignIdQueryHandler(ISadraUnitOfWork unitOfWork)
    : BaseRequestHandler<CRMCampaignSessionGetByCampaignIdQuery, Response<List<CampaignSessionGetByIdItemExcelDto>>>
{
    protected override async Task<Response<List<CampaignSessionGetByIdItemExcelDto>>> HandleRequestAsync(CRMCampaignSessionGetByCampaignIdQuery input, CancellationToken cancellationToken)
    {
        // This stays an unexecuted query, so each use below becomes a subquery per row. The
        // descending key order makes FirstOrDefault take the newest value: phone rows 10 and 15
        // for one customer give 15.
        var values = unitOfWork.CRMContactPropertyValues.GetAll.OrderByDescending(v => v.PKFPropertyValue);
        // The group join with DefaultIfEmpty is a left join, so a session with no matching contact
        // still appears, with Name and Address null.
        var rows = await (from session in unitOfWork.CRMCampaignSessions.GetAll
                          join contact in unitOfWork.CRMContact.GetAll on session.FkfContact equals contact.PkfContact into contacts
                          from contact in contacts.DefaultIfEmpty()
                          where session.FkfCampaign == input.PkfCRMCampaign
                          orderby session.PkfCRMCampaignSession
                          select new
                          {
                              session,
                              contact.Name,
                              contact.Address,
                              Phone = values.Where(v => v.FkfCustomer == session.FkfContact && v.FkfProperty == (int)EContactProperty.Phone).Select(v => v.UserValue).FirstOrDefault(),
                              Email = values.Where(v => v.FkfCustomer == session.FkfContact && v.FkfProperty == (int)EContactProperty.Email).Select(v => v.UserValue).FirstOrDefault(),
                              WebSite = values.Where(v => v.FkfCustomer == session.FkfContact && v.FkfProperty == (int)EContactProperty.WebSite).Select(v => v.UserValue).FirstOrDefault()
                          }).ToListAsync(cancellationToken);

        // ToShansiDate runs only when CreatedDate has a value, so a null date gives a null
        // CreatedDateTimeFa.
        return new Response<List<CampaignSessionGetByIdItemExcelDto>>(rows.Select(r => new CampaignSessionGetByIdItemExcelDto
        {
            PkfCampaignSession = r.session.PkfCRMCampaignSession,
            CompanyName = r.Name,
            PhoneNumber = r.Phone,
            Address = r.Address,
            Email = r.Email,
            RequestedService = r.session.RequestedService,
            ImportanceDegree = r.session.ImportanceDegree,
            WebSite = r.WebSite,
            Description = r.session.Description,
            CreatedDateTimeFa = r.session.CreatedDate?.ToShansiDate()
        }).ToList());
    }
}
