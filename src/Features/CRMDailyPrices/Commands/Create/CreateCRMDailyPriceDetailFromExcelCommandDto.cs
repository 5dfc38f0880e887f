/*
 * Carries an uploaded Excel stream into the import handler; the year and the user sit in private
 * fields behind get/set methods rather than in properties.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{
    public class CreateCRMDailyPriceDetailFromExcelCommandDto : IRequest<Response<int>>
    {
        private int accYear;
        private int pkfUser;
        /// <summary>
        /// A null or zero value makes the handler fall back to the active price list.
        /// </summary>
        public int? PkfDailyPrice { get; set; }
        public string Filename { get; set; }
        public Stream FileStream { get; set; }

        public int GetAccYear()
        {
            return accYear;
        }

        public void SetAccYear(int value)
        {
            accYear = value;
        }

        public int GetPkfUser()
        {
            return pkfUser;
        }

        public void SetPkfUser(int value)
        {
            pkfUser = value;
        }
    }

}
