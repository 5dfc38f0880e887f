/*
 * Asks for one request inquiry by key, with lines and goods.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Queries;

public record GetCrmRequestInquiryByIdQuery(int PkfCrmRequestInquiry) : IRequest<Response<CrmRequestInquiryDto>>;
