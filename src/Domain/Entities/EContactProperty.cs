namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Keys of CRMContactProperty that the code uses as literals (CRMContactPropertyValue.FkfProperty).
/// </summary>
public enum EContactProperty
{
    Phone = 1,
    Mobile = 2,
    Email = 4,
    WebSite = 5,
    MobileSMS = 8,
    Whatsapp = 16,
    Telegram = 17
}
