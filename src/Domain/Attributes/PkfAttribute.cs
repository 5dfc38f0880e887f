/*
 * Tags a property with a boolean Type that defaults to true.
 */
namespace CrmWebApi.Domain.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class PkfAttribute(bool type = true) : Attribute
{
    public bool Type { get; } = type;
}
