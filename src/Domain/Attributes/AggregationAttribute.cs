/*
 * Tags a property with an AggType value, read back through Type.
 */
using CrmWebApi.Domain.Enums;

namespace CrmWebApi.Domain.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class AggregationAttribute(AggType type) : Attribute
{
    public AggType Type { get; } = type;
}
