/*
 * Tags a property with a Visible flag given where it is applied.
 */
namespace CrmWebApi.Domain.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class VisibleAttribute(bool visible) : Attribute
{
    public bool Visible { get; } = visible;
}
