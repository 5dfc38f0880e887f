using CrmWebApi.Application.Common.Interfaces.Services.Excel;
using MiniExcelLibs;

namespace CrmWebApi.Infrastructure.Services.Excel;

/// <summary>
/// Reads and writes .xlsx sheets as rows of cells, with no header row of its own: the first row
/// written or read is the caller's first row.
/// </summary>
public class ExcelService : IExcelService
{
    public object[][] GetData(Stream fileStream)
        => MiniExcel.Query(fileStream, useHeaderRow: false, excelType: ExcelType.XLSX)
            .Cast<IDictionary<string, object>>()
            .Select(row => row.Values.ToArray())
            .ToArray();

    public async Task<MemoryStream> WriteToExcelAsync(object[][] data)
    {
        var rows = data.Select(row => row.Select((cell, column) => (Column: ColumnName(column), cell))
            .ToDictionary(c => c.Column, c => c.cell));
        var stream = new MemoryStream();
        await stream.SaveAsAsync(rows, printHeader: false, excelType: ExcelType.XLSX);
        stream.Position = 0;
        return stream;
    }

    private static string ColumnName(int index)
        => index < 26 ? ((char)('A' + index)).ToString() : ColumnName(index / 26 - 1) + (char)('A' + index % 26);
}
