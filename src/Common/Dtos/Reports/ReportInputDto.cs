/*
 * Adds a form grid id and a named-parameter dictionary to the paging, filter, sort and grouping
 * values it forwards to PublicDto.
 */
using CrmWebApi.Application.Common.Dtos.Base;
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Reports;

public record ReportInputDto(int formGridId, Dictionary<string, object> objParams, int PageNumber, int PageSize, string? WhereClause, string? Sort, string? GroupBy) : PublicDto(PageNumber, PageSize, WhereClause, Sort, GroupBy);
