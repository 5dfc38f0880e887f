/*
 * Query record with no parameters that asks for the list of banks.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Banks;

namespace CrmWebApi.Application.Features.Banks.Queries;

public record GetGenBanksListQuery : IRequest<Response<List<GenBankDto>>>;
