namespace CrmWebApi.Domain.Entities;

/// <summary>
/// MobileSocialMediaDto.SocialMediaType values; they equal the EContactProperty the number is stored under.
/// </summary>
public enum ESocialMediaType
{
    Whatsapp = 16,
    Telegram = 17
}
