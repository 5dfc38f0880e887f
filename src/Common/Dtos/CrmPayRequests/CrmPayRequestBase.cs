/*
 * Common fields of a pay request: treater, request and pay dates as strings, a long Price,
 * FkfTafzili and a description. The workflow instance, accounting year and acting employee are
 * kept in private fields behind get/set methods, so default JSON binding never fills them, and
 * code must set them through the setters.
 */
namespace CrmWebApi.Application.Common.Dtos.CrmPayRequests
{
    public class CrmPayRequestBase
    {
        public int? FkfTreater { get; set; }

        /// <summary>
        /// تاریخ درخواست
        /// </summary>
        public string RequestDate { get; set; }

        /// <summary>
        /// تاریخ پرداخت
        /// </summary>
        public string PayDate { get; set; }

        public long Price { get; set; }

        public int? FkfTafzili { get; set; }

        public string Description { get; set; }

        private int? fkfWorkflowInstance;

        public int? GetFkfWorkflowInstance()
        {
            return fkfWorkflowInstance;
        }

        public void SetFkfWorkflowInstance(int? value)
        {
            fkfWorkflowInstance = value;
        }

        ///  سال مالی جاری کاربر
        private int accYear;

        public int GetAccYear()
        {
            return accYear;
        }

        public void SetAccYear(int value)
        {
            accYear = value;
        }

        //  نفر فعالیت کننده جاری
        private int fkfEmployee;

        public int GetfkfEmployee()
        {
            return fkfEmployee;
        }

        public void SetfkfEmployee(int value)
        {
            fkfEmployee = value;
        }

        /// <summary>
        /// Defaults to 1: a payload that leaves it out keeps 1, while an explicit null sets it to
        /// null.
        /// </summary>
        public int? FkfTreaterAccountNumber { get; set; } = 1;
    }
}
