/*
 * Pairs one field name with an AggType value.
 */
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Application.Common.Dtos.Reports;

public class AggregateDto
{
    public string FieldName { get; set; }
    public AggType AggType { get; set; }
}
