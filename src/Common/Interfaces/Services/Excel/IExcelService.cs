/*
 * Reads a spreadsheet stream into rows of cells and writes rows to a memory stream.
 */
namespace CrmWebApi.Application.Common.Interfaces.Services.Excel;

public interface IExcelService
{
    public object[][] GetData(Stream fileStream);
    public Task<MemoryStream> WriteToExcelAsync(object[][] data);
}
