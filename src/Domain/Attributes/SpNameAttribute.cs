namespace CrmWebApi.Domain.Attributes;

/// <summary>
/// Names the stored procedure (a database function here) whose result rows the class describes.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SpNameAttribute(string spName) : Attribute
{
    public string SpName { get; } = spName;
}
