/*
 * Validation message templates: Required takes one argument, MaxLength two.
 */
namespace Resources.Messages;

public static class Validations
{
    public static string Required => "{0} الزامی است";
    public static string MaxLength => "طول {0} نباید بیشتر از {1} کاراکتر باشد";
}
