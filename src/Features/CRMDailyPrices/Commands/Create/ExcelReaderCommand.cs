namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

/// <summary>
/// Reads an uploaded Excel file; Data holds its data rows, each an array of cell values.
/// </summary>
public record ExcelReaderCommand(Stream FileStream) : IRequest<Response<object[][]>>;
