/*
 * Shared Persian field titles, exposed as static read-only properties.
 */
namespace Resources;

public static class DataDictionary
{
    public static string Title => "عنوان";
}
