/*
 * Bundles a filter list with accYear, genFormGridId and tabId for one search request.
 */
namespace CrmWebApi.Application.Common.Dtos.Base;

public record SearchDto(List<Filters> filters, int accYear, int genFormGridId, string tabId);
