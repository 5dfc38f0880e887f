/*
 * Starts an approval workflow instance for a request inquiry, then finds its first activity by
 * sequence number and starts and executes it as the admin contact. Each call goes through the
 * workflow runtime and instance services in that fixed order.
 */
using CrmWebApi.Application.Common.Dtos.WorkflowRuntimes;
using CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;
using RavandEngine.Application.Dtos.WorkflowRuntime;
using RavandEngine.Application.Interfaces;

namespace CrmWebApi.Infrastructure.Services.WorkflowRuntimes;

/// <summary>
/// Starts a request inquiry's approval workflow for its contact and runs its first activity (the
/// registration) as the admin who created it; returns the workflow instance id.
/// </summary>
public class WorkflowRuntimeService(IWorkflowRuntime workflowRuntime, IWorkflowInstanceService workflowInstanceService) : IWorkflowRuntimeService
{
    public async Task<int> RunWorkflowDefinitionForRequestInquiry(RunWorkflowDefinitionForRequestInquiryInputDto model)
    {
        // The admin's contact id, as a string, is the starting user and the user of both activity
        // calls.
        var admin = model.pkfContactAdmin.ToString();
        // The contact id serves as correlation id. The inputs pass the inquiry's fields to the
        // workflow under these exact key names, and a null definition id is sent as 0.
        var started = await workflowRuntime.StartWorkflowInstanceAsync(new StartWorkflowInstanceRequestDto
        {
            DefinitionId = model.workflowDefinitionId ?? 0,
            Title = model.Title,
            StartedById = admin,
            CorrelationId = model.FkfContact.ToString(),
            Inputs = new Dictionary<string, object>
            {
                { "PkfCrmRequestInquiry", model.PkfCrmRequestInquiry },
                { "serial", model.serial },
                { "FkfContact", model.FkfContact },
                { "FkfTreater", model.FkfTreater },
                { "isLegal", model.isLegal },
                { "pkfContactAdmin", model.pkfContactAdmin },
                { "pkfEmployee", model.pkfEmployee },
                { "expireTimeProforma", model.expireTimeProforma }
            }
        });
        // A failed start throws with the runtime's messages, and nothing further is attempted.
        if (!started.Succeeded)
            throw new ApplicationException(started.Messages);

        var progress = await workflowInstanceService.GetProgressAsync(started.Data);
        // The lowest SequenceNumber marks the first activity. First() throws if the new instance
        // reports no activities.
        var first = progress.Data.OrderBy(x => x.SequenceNumber).First().ActivityInstanceId;
        // The activity is started before it is executed, both under the admin.
        await workflowRuntime.StartActivityAsync(new StartActivityRequestDto { ActivityInstanceId = first, UserId = admin });
        await workflowRuntime.ExecuteActivityAsync(new ExecuteActivityRequestDto { ActivityInstanceId = first, UserId = admin });
        return started.Data;
    }
}
