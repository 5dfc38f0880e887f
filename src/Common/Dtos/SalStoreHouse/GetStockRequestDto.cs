/*
 * Stock query filter whose ToString turns the supplied filters into a text condition. AccYear is
 * required and always comes first, each non-null key adds an AND clause with its value, and a
 * goods name adds one LIKE clause per space-separated word.
 */
using System.Text;

namespace CrmWebApi.Application.Common.Dtos.SalStoreHouse;

public class GetStockRequestDto
{
    public int? FkfGood { get; set; }
    public int? FkfGoodsMatter { get; set; }
    public int? FkfGroupGood1 { get; set; }
    public int? FkfGroupGood2 { get; set; }
    public int? FkfGroupGood3 { get; set; }
    public int? FkfStore { get; set; }
    public int? FkfProject { get; set; }

    public int? AccYear { get; set; }

    public string? GoodName { get; set; }


    public override string ToString()
    {
        if (AccYear is null)
        {
            // Throws whenever AccYear is null, so calling ToString on this type, even implicitly,
            // can fail.
            throw new Exception("AccYear has not been supplied!");
        }

        StringBuilder sb = new StringBuilder();


        sb.Append($" AccYear={AccYear}");
        if (FkfGood is not null) sb.Append($" AND FkfGood={FkfGood}");
        if (FkfProject is not null) sb.Append($" AND FkfProject={FkfProject}");
        if (FkfStore is not null) sb.Append($" AND fkfStore={FkfStore}");
        if (FkfGoodsMatter is not null) sb.Append($" AND FkfGoodsMatter={FkfGoodsMatter}");
        if (FkfGroupGood1 is not null) sb.Append($" AND fkfGroupGood1={FkfGroupGood1}");
        if (FkfGroupGood2 is not null) sb.Append($" AND fkfGroupGood2={FkfGroupGood2}");
        if (FkfGroupGood3 is not null) sb.Append($" AND fkfGroupGood3={FkfGroupGood3}");
        if (!string.IsNullOrWhiteSpace(GoodName))
        {
            // Splits on single spaces, so 'red  pipe' yields 'red', '', 'pipe', and the empty word
            // becomes Like N'%%', which matches any name.
            string[] splitSearch = GoodName.Split(' ');
            List<string> list = new List<string>();
            foreach (string s in splitSearch)
            {
                // Single quotes are doubled so that a quote in the name stays inside the N'...'
                // literal; for example, O'Neil becomes O''Neil.
                list.Add(" goodName Like N'%" + s.Trim().Replace("'", "''") + "%' ");
            }


            // With AccYear 10 and GoodName 'steel pipe', the result is AccYear=10 AND ( goodName
            // Like N'%steel%' AND goodName Like N'%pipe%' ), so every word must appear in the
            // name.
            sb.Append($" AND ( {string.Join(" AND ", list)} )");
        }


        return sb.ToString();
    }
}
