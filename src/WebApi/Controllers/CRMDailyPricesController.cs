/*
 * Creates, edits, ends, extends, deletes, exports and imports daily price lists and their detail
 * lines. Before the mediator sees a command, the action fills in server-side values: the year from
 * the AccYear header and the caller's user or contact id from the token. The export returns a file
 * on success, and the import passes the uploaded workbook's stream to the handler.
 */
using CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CRMDailyPricesController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CreateFirstCRMDailyPrice(CreateFirstCRMDailyPriceCommandDto request)
    {
        // First and duplicate lists carry the year and the caller's contact id, whereas
        // CreateCRMDailyPrice carries the year and the user id. A missing header or claim arrives
        // as 0.
        request.SetAccYear(AccYear);
        request.SetPkfContact(ContactId);
        return await Mediator.Send(request);
    }

    [HttpPost]
    public async Task<Response<int>> CreateCRMDailyPrice(CreateCRMDailyPriceCommandDto request)
    {
        request.SetAccYear(AccYear);
        request.SetCreateUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpPost]
    public async Task<Response<int>> CreateCRMDailyPriceDetail(CreateCRMDailyPriceDetailCommandDto request)
    {
        request.SetPkfUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCRMDailyPrice(UpdateCRMDailyPriceCommandDto request)
    {
        request.SetEditUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCRMDailyPriceDetail(UpdateCRMDailyPriceDetailCommandDto request)
    {
        request.SetPkfUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpPost]
    public async Task<Response<int>> CreateDuplicateDailyPrice(CreateDuplicateDailyPriceCommandDto request)
    {
        request.SetAccYear(AccYear);
        request.SetPkfContact(ContactId);
        return await Mediator.Send(request);
    }

    [HttpPut]
    public async Task<Response<bool>> EndCRMDailyPrice(EndCRMDailyPriceCommand request)
    {
        request.SetEditUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpPut]
    public async Task<Response<bool>> ExtendLatest(ExtendLatestCommand request)
    {
        request.SetEditUser(UserId);
        return await Mediator.Send(request);
    }

    [HttpDelete]
    public async Task<Response<bool>> DeleteIfNotHasProforma([FromBody] DeleteIfNotHasProformaCommand request)
        => await Mediator.Send(request);

    /// <summary>The list's lines as an .xlsx download; a failure comes back as the Response.</summary>
    [HttpPost]
    public async Task<IActionResult> CreateExcelFileFromCRMDailyPriceDetail(CreateExcelFileFromCRMDailyPriceDetailCommandDto request)
    {
        var result = await Mediator.Send(request);
        // Data is turned into an array for File. On success, a list with PkfCRMDailyPrice 7
        // downloads as 7.xlsx; on failure the Response comes back with status 200.
        return result.Succeeded
            ? File(result.Data.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", $"{request.PkfCRMDailyPrice}.xlsx")
            : Ok(result);
    }

    /// <summary>
    /// file is non-nullable, so [ApiController] model validation rejects a form without it.
    /// pkfDailyPrice may be omitted and then arrives as null.
    /// </summary>
    [HttpPost]
    public async Task<Response<int>> CreateCRMDailyPriceDetailFromExcel([FromForm] int? pkfDailyPrice, IFormFile file)
    {
        // The upload stream is disposed when this method returns, which happens after the awaited
        // Send completes. The handler must therefore finish reading it inside that call and must
        // not keep it.
        await using var stream = file.OpenReadStream();
        var request = new CreateCRMDailyPriceDetailFromExcelCommandDto { PkfDailyPrice = pkfDailyPrice, Filename = file.FileName, FileStream = stream };
        request.SetAccYear(AccYear);
        request.SetPkfUser(UserId);
        return await Mediator.Send(request);
    }
}
