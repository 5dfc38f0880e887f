/*
 * Builds the body of a SQL WHERE clause from optional customer search criteria. Each criterion
 * that is set adds one condition ending in " AND". Free-text fields use LIKE with % on both sides
 * for partial matches, and the rest use equality. String values go inside quote literals after
 * their single quotes are doubled. ToString then drops the final AND so the conditions form one
 * expression, and returns an empty string, with no WHERE keyword, when nothing is set.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Application.Common.Dtos.GenStates;
using CrmWebApi.Application.Common.Dtos.GenCities;

namespace CrmWebApi.Application.Common.Dtos.GenTreaters;

public class CustomerFilter
{

    public int? pkfTreater { get; set; }

    public string? name { get; set; } = null;

    public string? famile { get; set; } = null;

    public string? fullName { get; set; } = null;

    public string? treaterCode { get; set; } = null;
    public int? type { get; set; } = null;
    public string? mobile { get; set; } = null;
    public string? mail { get; set; } = null;
    public string? address { get; set; } = null;
    public string? economicCode { get; set; } = null;
    public string? regNumber { get; set; } = null;
    public string? titleCity { get; set; } = null;
    public string? stateTitle { get; set; } = null;

    /// <summary>
    /// Doubles each single quote, so O'Neil becomes O''Neil and the quote does not end the SQL
    /// literal it is placed in.
    /// </summary>
    private static string Escape(string value) => value.Replace("'", "''");

    /// <summary>
    /// Returns the condition text rather than a description of the object, so callers that format
    /// this filter into a string get the SQL fragment.
    /// </summary>
    public override string ToString()
    {
        string queryWhere = string.Empty;

        // Numeric criteria are checked for null and written without quotes.
        if (pkfTreater != null)
            queryWhere += $" pkfTreater = {pkfTreater.Value} AND";


        // IsNullOrEmpty treats an empty string the same as null, so "" adds no condition. The
        // N'...' prefix makes the literal a Unicode string in T-SQL.
        if (!string.IsNullOrEmpty(this.name))
            queryWhere += " name like N'%" + Escape(name) + "%' AND";

        if (!string.IsNullOrEmpty(this.famile))
            queryWhere += " famile like N'%" + Escape(famile) + "%' AND";

        if (!string.IsNullOrEmpty(fullName))
            queryWhere += " fullName like N'%" + Escape(fullName) + "%' AND";

        if (!string.IsNullOrEmpty(treaterCode))
            queryWhere += " treaterCode = N'" + Escape(treaterCode) + "' AND";

        if (type != null)
            queryWhere += $" type = {type.Value} AND";

        // The mobile, mail, economicCode and regNumber conditions use plain '...' literals without
        // the N prefix, unlike the name and title fields.
        if (!string.IsNullOrEmpty(mobile))
            queryWhere += " mobile = '" + Escape(mobile) + "' AND";

        if (!string.IsNullOrEmpty(mail))
            queryWhere += " mail = '" + Escape(mail) + "' AND";

        if (!string.IsNullOrEmpty(address))
            queryWhere += " address like N'%" + Escape(address) + "%' AND";

        if (!string.IsNullOrEmpty(economicCode))
            queryWhere += " economicCode = '" + Escape(economicCode) + "' AND";

        if (!string.IsNullOrEmpty(regNumber))
            queryWhere += " regNumber = '" + Escape(regNumber) + "' AND";

        if (!string.IsNullOrEmpty(titleCity))
            queryWhere += " titleCity = N'" + Escape(titleCity) + "' AND";

        if (!string.IsNullOrEmpty(stateTitle))
            queryWhere += " stateTitle = N'" + Escape(stateTitle) + "' AND";

        // Removes the last three characters, which are the trailing "AND". For example, with only
        // type = 2 set, " type = 2 AND" becomes " type = 2 " and keeps its trailing space.
        if (!string.IsNullOrEmpty(queryWhere))
            queryWhere = queryWhere.Substring(0, queryWhere.Length - 3);
        return queryWhere;
    }
}
