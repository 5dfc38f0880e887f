/*
 * Starts one workflow definition for a request inquiry asynchronously and returns an int.
 */
using CrmWebApi.Application.Common.Dtos.WorkflowRuntimes;

namespace CrmWebApi.Application.Common.Interfaces.Services.WorkflowRuntimes;

public interface IWorkflowRuntimeService
{
    Task<int> RunWorkflowDefinitionForRequestInquiry(RunWorkflowDefinitionForRequestInquiryInputDto model);
}
