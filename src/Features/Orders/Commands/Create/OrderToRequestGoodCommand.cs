/*
 * Turns an existing order into a goods request. The handler checks that the command carries both
 * an order id and an employee id, passes them to the sale-order service, and puts the int the
 * service returns into the Response. A missing id or any exception from the service comes back as
 * a failed Response with Data 0 and a message in Messages, not as a thrown error, so callers must
 * check Succeeded.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.Orders.Commands.Create;

public class OrderToRequestGoodModel : IRequest<Response<int>>
{
    public int? OrderId { get; set; }
}

/// <summary>
/// Adds EmployeeId to the model's OrderId; the handler rejects the command unless both are set.
/// </summary>
public class OrderToRequestGoodCommand : OrderToRequestGoodModel, IRequest<Response<int>>
{
    public int? EmployeeId { get; set; }
}

public class OrderToRequestGoodCommandHandler : BaseRequestHandler<OrderToRequestGoodCommand, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly ISaleOrderService _saleOrderService;
    public OrderToRequestGoodCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, ISaleOrderService saleOrderService) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _saleOrderService = saleOrderService;
    }

    protected override async Task<Response<int>> HandleRequestAsync(OrderToRequestGoodCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        try
        {
            // Null and 0 are both treated as missing, but negative ids such as -5 pass this check
            // and reach the service.
            if(input.OrderId == null || input.OrderId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "OrderIdIsRequired";
                result.ErrorList = null;
                return result;
            }
            if(input.EmployeeId == null || input.EmployeeId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "EmployeeIdIsRequired";
                result.ErrorList = null;
                return result;
            }
            // Both ids are already known to be non-null and nonzero here, so ?? 0 only converts
            // int? to the int the service takes.
            result.Data = await _saleOrderService.SaveToRequestGoods(input.OrderId ?? 0, input.EmployeeId ?? 0);
        }
        catch (Exception ex)
        {
            // Any exception from the service is caught and its text copied into Messages.
            result.Succeeded= false;
            result.Data = 0;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
