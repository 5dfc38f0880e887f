/*
 * Aggregate kinds; the Description attribute gives the sole member the text "sum".
 */
using System.ComponentModel;

namespace CrmWebApi.Domain.Enums;

public enum AggType
{
    [Description("sum")]
    sum
}
