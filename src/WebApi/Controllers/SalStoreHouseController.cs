/*
 * Store-house endpoints that fill in values from the base controller before sending through
 * Mediator: the employee for the contract command and, when it is missing, the year for the stock
 * query.
 */
using CrmWebApi.Application.Common.Dtos.SalStoreHouse;
using CrmWebApi.Application.Features.SalStoreHouse.Commands.Create;
using CrmWebApi.Application.Features.SalStoreHouse.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class SalStoreHouseController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> StoreHouseToContract([FromBody] StoreHouseToContractCommand command)
    {
        // Set after body binding, so an EmployeeId the client sent is replaced before the handler
        // sees it.
        command.EmployeeId = EmployeeId;
        return await Mediator.Send(command);
    }

    /// <summary>The year is the request header's unless the query names one.</summary>
    [HttpGet]
    public async Task<Response<List<GetStockStoreHouseNumberingWithProformaDto>>> GetStockStoreHouseNumberingWithProforma([FromQuery] GetStockRequestDto requestDto)
    {
        requestDto.AccYear ??= AccYear;
        return await Mediator.Send(new GetStockStoreHouseNumberingWithProformaQuery(requestDto));
    }
}
