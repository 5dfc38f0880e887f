/*
 * Optional search criteria for goods that ToString turns into SQL condition text joined with AND,
 * without the WHERE keyword.
 */
using System;

namespace CrmWebApi.Application.Common.Dtos.Goods
{
    public class GoodsFilter
    {
        public int? pkfGood { get; set; }
        public string goodCode { get; set; }
        public string goodName { get; set; }
        public string goodsMatter { get; set; }
        public string groupGood1 { get; set; }
        public string tag { get; set; }

        /// <summary>
        /// Null or empty fields are skipped. Each remaining field appends " condition AND", and the
        /// last three characters are then cut. For example, pkfGood 5 and goodName "ab" give "
        /// pkfGood = 5 AND goodName like N'%ab%' ". With no field set, the result is an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string whr = string.Empty;
            if (pkfGood.HasValue)
                whr += $" pkfGood = {pkfGood.Value} AND";
            if (!string.IsNullOrEmpty(goodCode))
                whr += " goodCode = N'" + Escape(goodCode) + "' AND";
            if (!string.IsNullOrEmpty(goodName))
                whr += " goodName like N'%" + Escape(goodName) + "%' AND";
            if (!string.IsNullOrEmpty(goodsMatter))
                whr += " goodsMatter = N'" + Escape(goodsMatter) + "' AND";
            if (!string.IsNullOrEmpty(groupGood1))
                whr += " groupGood1 = N'" + Escape(groupGood1) + "' AND";
            if (!string.IsNullOrEmpty(tag))
                whr += " tag = '" + Escape(tag) + "' AND";

            return !string.IsNullOrEmpty(whr) ? whr.Substring(0, whr.Length - 3) : whr;
        }

        /// <summary>
        /// Doubles single quotes, so O'Neil is written as O''Neil inside the literal.
        /// </summary>
        private static string Escape(string value)
        {
            return value.Replace("'", "''");
        }
    }
}
