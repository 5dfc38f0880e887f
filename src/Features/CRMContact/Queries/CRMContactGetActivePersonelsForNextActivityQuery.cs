/*
 * Handles a MediatR query that first asks the workflow runtime to run the given activity instance
 * with the given action name, then reads only the boolean Data of its reply. When Data is true the
 * handler returns every active contact that belongs to the personnel contact group. Otherwise it
 * returns the Response built by its parameterless constructor. The workflow call always comes
 * before the contact query, so its outcome decides whether the database is read at all.
 */
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using RavandEngine.Application.Interfaces;
using System.Text.Json.Serialization;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

/// <summary>
/// The instance id is nullable here, but the handler reads it through Value, so a null id throws
/// InvalidOperationException before the runtime is called.
/// </summary>
public record CRMContactGetActivePersonelsForNextActivityQuery(int? fkfAcivityInstanceId, string actionName) : IRequest<Response<List<CRMContactGetActivePersonelsDto>>>;

public class CRMContactGetActivePersonelsForNextActivityQueryHandler : BaseRequestHandler<CRMContactGetActivePersonelsForNextActivityQuery, Response<List<CRMContactGetActivePersonelsDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IWorkflowRuntime _workflowRuntime;
    public CRMContactGetActivePersonelsForNextActivityQueryHandler(AutoMapper.IMapper mapper, ISadraUnitOfWork unitOfWork, IWorkflowRuntime workflowRuntime) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _workflowRuntime = workflowRuntime;
    }

    protected override async Task<Response<List<CRMContactGetActivePersonelsDto>>> HandleRequestAsync(CRMContactGetActivePersonelsForNextActivityQuery input,
                                                                                                                         CancellationToken cancellationToken)
    {
        Response<List<CRMContactGetActivePersonelsDto>> result = new ();

        // The null-forgiving operator only silences the compiler warning; Value still throws when
        // no id was sent.
        Response<bool> isValidToShowAllActivePersonel = await _workflowRuntime.ExecuteActivityForNextActivityAsync(input.fkfAcivityInstanceId!.Value, input.actionName);

        if (isValidToShowAllActivePersonel.Data)
        {
            result = await GetAllActivePersonels(cancellationToken);
        }


        return result;
    }

    private async Task<Response<List<CRMContactGetActivePersonelsDto>>> GetAllActivePersonels(CancellationToken cancellationToken)
    {
        // Joining contacts to their group rows yields one row per matching membership, so Distinct
        // over the four projected columns collapses repeats. For example, a contact with two
        // personnel-group rows appears once.
        var activePersonels = (from con in _unitOfWork.CRMContact.GetAll
                 join gro in _unitOfWork.CRMContactGroups.GetAll on con.PkfContact equals gro.FkfContact
                 where con.IsActive.Value && gro.FkfContactGroupType == (int)EnumCRMContactGroupType.Personel
                 select new CRMContactGetActivePersonelsDto
                 {
                     PkfContact = con.PkfContact,
                     Name = con.Name,
                     Family = con.Family,
                     FkfTreater = con.FkfTreater,
                 }).Distinct().ToList();

        return new Response<List<CRMContactGetActivePersonelsDto>>(activePersonels);
    }

    /// <summary>
    /// Loads the direct reports of input.contactId by blocking on the repository task's Result and
    /// maps them to DTOs. It keeps the first entry for each PkfContact, so two contacts with id 7
    /// become one.
    /// </summary>
    private async Task<Response<List<CRMContactGetActivePersonelsDto>>> GetAllActivePersonelsOfCurrentUser(CRMContactGetActivePersonelsQuery input, CancellationToken cancellationToken)
    {
        List<CrmWebApi.Domain.Entities.CRMContact> contacts = _unitOfWork.CRMContact.GetDirectReportContacts(input.contactId.Value).Result;

        var query = contacts.Select(x => new CRMContactGetActivePersonelsDto()
        {
            PkfContact = x.PkfContact,
            Name = x.Name,
            Family = x.Family,
            FkfTreater = x.FkfTreater
        });

        return new Response<List<CRMContactGetActivePersonelsDto>>(query.DistinctBy(x => x.PkfContact).ToList());
    }
}
