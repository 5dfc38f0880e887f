using System.ComponentModel;

namespace CrmWebApi.Application.Common.Extensions;

public static class EnumExtension
{
    /// <summary>
    /// Returns the [Description] text declared on the enum field whose name matches
    /// value.ToString(); a value without one gives value.ToString() itself.
    /// </summary>
    public static string GetCustomAttributeDescription(this Enum value)
    {
        var attribute = value.GetType().GetField(value.ToString())
            ?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as
            DescriptionAttribute;
        return attribute?.Description ?? value.ToString();
    }
}
