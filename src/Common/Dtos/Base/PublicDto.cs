/*
 * Paging, filter text, sort and grouping settings carried together in one immutable record.
 */
namespace CrmWebApi.Application.Common.Dtos.Base;

public record PublicDto(int PageNumber, int PageSize, string WhereClause, string Sort, string GroupBy);
