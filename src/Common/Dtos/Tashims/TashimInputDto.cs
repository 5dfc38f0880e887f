/*
 * Positional record that bundles a list of Filters, a type id and an allImport flag.
 */
using CrmWebApi.Application.Common.Dtos.Base;

namespace CrmWebApi.Application.Common.Dtos.Tashims;

public record TashimInputDto(List<Filters> filters, int TypeId, bool allImport);
