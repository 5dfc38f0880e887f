/*
 * MediatR request carrying inquiry, contact and workflow-instance keys for cancelling an inquiry,
 * answered with an int.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

public record CancelCrmRequestInquiryCommand(int? PkfCrmRequestInquiry, int? FkfContact, int? FkfWorkflowInstance) : IRequest<int>;
