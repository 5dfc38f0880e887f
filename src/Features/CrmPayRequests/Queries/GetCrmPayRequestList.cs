/*
 * Defines the row shape and the filter query for a pay request list, with optional serial, date
 * range and creating-user filters and a page number defaulting to 1 with 20 rows per page.
 */
using Sadra.DynamicGrid;

using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using MediatR;

namespace CrmWebApi.Application.Features.CrmPayRequests.Queries;


public record CrmPayRequestListDto
{
    public int PkfCrmPayRequest { get; set; }
    public int AccYear { get; set; }
    public int Serial { get; set; }
    public string CreateDate { get; set; } = string.Empty;
    public string StatusName { get; set; } = string.Empty;
    public string CreateUserName { get; set; } = string.Empty;
    public int DetailsCount { get; set; }

}


public record GetCrmPayRequestListQuery(
    int? Serial,
    DateTime? FromDate,
    DateTime? ToDate,
    int? CreateUserId,
    int PageNumber = 1,
    int PageSize = 20
) : IRequest<Response<List<CrmPayRequestListDto>>>
{
    /// <summary>
    /// The accounting year is not a positional parameter, so it is set through SetAccYear after
    /// construction, yet it still counts in the record's generated equality.
    /// </summary>
    private int? accYear;
    public int? GetAccYear()
    {
        return accYear;
    }
    public void SetAccYear(int? value)
    {
        accYear = value;
    }
}
