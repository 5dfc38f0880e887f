using CrmWebApi.Application.Common.Interfaces.Services.Excel;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

/// <summary>
/// Reads the sheet and drops its first row, the column titles; a file that is no .xlsx is reported.
/// </summary>
public class ExcelReaderCommandHandler(IExcelService excelService, IMapper mapper)
    : BaseRequestHandler<ExcelReaderCommand, Response<object[][]>>(mapper)
{
    protected override Task<Response<object[][]>> HandleRequestAsync(ExcelReaderCommand input, CancellationToken cancellationToken)
    {
        try
        {
            return Task.FromResult(new Response<object[][]>(excelService.GetData(input.FileStream).Skip(1).ToArray()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(new Response<object[][]>(null!, [ex.Message]));
        }
    }
}
