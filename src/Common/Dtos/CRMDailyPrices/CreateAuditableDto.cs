/*
 * Abstract base that stores the create user, date and time in private fields, reached only through
 * get and set methods. JSON therefore neither reads nor writes them, and code must set them.
 */
namespace CrmWebApi.Application.Common.Dtos.CRMDailyPrices
{
    public abstract class CreateAuditableDto
    {
        /// <summary>
        /// These start as 0 and empty strings, so an unset creator reads as 0 and "".
        /// </summary>
        private int createUser;
        private string createDate = string.Empty;
        private string createTime = string.Empty;

        public int GetCreateUser()
        {
            return createUser;
        }
        public void SetCreateUser(int value)
        {
            this.createUser = value;
        }

        public string GetCreateDate()
        {
            return createDate;
        }
        public void SetCreateDate(string value)
        {
            this.createDate = value;
        }

        public string GetCreateTime()
        {
            return createTime;
        }
        public void SetCreateTime(string value)
        {
            this.createTime = value;
        }
    }
}
