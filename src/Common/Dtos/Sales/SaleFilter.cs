/*
 * Filters sales by account year and an optional store, and renders itself as text.
 */
using System.Text;

namespace CrmWebApi.Application.Common.Dtos.Sales
{
    public class SaleFilter
    {
        public int AccYear { get; set; }
        public int? FkfStore { get; set; }
        /// <summary>
        /// Always writes AccYear and adds fkfStore only when set, each part led by a space. For
        /// example, AccYear 7 with FkfStore 5 gives " AccYear=7 fkfStore=5".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($" AccYear={AccYear}");

            if (FkfStore != null)
                sb.Append($" fkfStore={FkfStore}");

            return sb.ToString();
        }
    }
}
