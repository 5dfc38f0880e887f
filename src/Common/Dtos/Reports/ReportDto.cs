/*
 * Positional record holding result rows as untyped objects plus a separate totalRow integer.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Reports;

public record ReportDto(List<object> json, int totalRow);
