/*
 * Persian message templates, exposed as static properties that return constant strings. {0} and
 * {1} mark the slots string.Format fills.
 */
namespace Resources.Messages;

public static class Errors
{
    /// <summary>
    /// Takes one argument: the Persian name of the thing being described. SaveToContract formats it
    /// this way.
    /// </summary>
    public static string AtLeastMustHaveOneDetail => "{0} باید حداقل یک ردیف داشته باشد";
    public static string CheckCanceled => "{0} باطل شده است";
    public static string CreateFileAbility => "امکان ایجاد فایل {0} وجود ندارد";
    /// <summary>
    /// Has no placeholder, so it reads correctly without formatting.
    /// </summary>
    public static string DailyPriceDetailExists => "این ردیف در لیست قیمت روزانه قبلا ثبت شده است";
    public static string DailyPriceDetailExistsInProforma => "ردیف لیست قیمت روزانه در پیش فاکتور شماره {0} استفاده شده است";
    public static string DailyPriceDetailExistsInProformaDetails => "ردیف لیست قیمت روزانه در ردیف های پیش فاکتور استفاده شده است";
    public static string DailyPriceExistsInProforma => "لیست قیمت روزانه در پیش فاکتور شماره {0} استفاده شده است";
    /// <summary>
    /// Needs two arguments, as XMustBeGreaterThanY does. Formatting either with only one throws a
    /// FormatException.
    /// </summary>
    public static string DateConflictError => "تاریخ {0} با لیست قیمت نسخه {1} تداخل دارد";
    public static string GreaterThanZero => "{0} باید بزرگتر از صفر باشد";
    public static string InvalidToken => "توکن کاربر معتبر نیست";
    public static string InvalidType => "نوع {0} معتبر نیست";
    public static string InvalidValue => "مقدار {0} معتبر نیست";
    public static string IsNotDefined => "{0} تعریف نشده است";
    public static string IsRequired => "{0} الزامی است";
    public static string MustBeDefined => "{0} باید تعریف شود";
    public static string NotCorrect => "{0} صحیح نیست";
    public static string NotFoundObject => "{0} یافت نشد";
    public static string NotRegistered => "{0} ثبت نشده است";
    /// <summary>
    /// Along with InvalidToken, DailyPriceDetailExistsInProformaDetails and
    /// OnlyOnePlanForFeatureCanExist, this template has no placeholder.
    /// </summary>
    public static string NotSetFKFCrmDailyPrice => "لیست قیمت روزانه برای پیش فاکتور تعیین نشده است";
    public static string OnlyOnePlanForFeatureCanExist => "برای آینده فقط یک لیست قیمت می تواند وجود داشته باشد";
    public static string XAlreadyRegistered => "{0} قبلا ثبت شده است";
    public static string XMustBeGreaterThanY => "{0} باید بزرگتر از {1} باشد";
}
