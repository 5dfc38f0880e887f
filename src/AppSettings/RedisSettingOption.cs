/*
 * Holds a Redis host plus absolute and sliding cache expiration times, both given in whole
 * minutes.
 */
namespace CrmWebApi.Application.AppSettings
{
    public class RedisSettingOption
    {

        public string Host { get; set; }
        public string MyProperty { get; set; }
        public int AbsoluteExpirationToMinutes { get; set; }
        public int SlidingExpirationToMinutes { get; set; }
    }
}
