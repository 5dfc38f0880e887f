/*
 * Converts a proforma into an order. The handler requires a proforma id and an employee id, hands
 * both to the proforma service's SaveToOrder, and returns the resulting int in a Response. It
 * follows the same pattern as the order-to-goods-request command: each failure, whether a missing
 * id or an exception, yields Succeeded false, Data 0 and a message string, never a thrown
 * exception.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.Orders.Commands.Create;

public class ProformaToOrderModel : IRequest<Response<int>>
{
    public int? ProformaId { get; set; }
}

/// <summary>
/// The command adds the acting EmployeeId to the model's ProformaId; both are checked before the
/// service runs.
/// </summary>
public class ProformaToOrderCommand : ProformaToOrderModel, IRequest<Response<int>>
{
    public int? EmployeeId { get; set; }
}

public class ProformaToOrderCommandHandler : BaseRequestHandler<ProformaToOrderCommand, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IProformaService _proformaService;
    public ProformaToOrderCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IProformaService proformaService) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _proformaService = proformaService;
    }

    protected override async Task<Response<int>> HandleRequestAsync(ProformaToOrderCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        try
        {
            // A value of 0 counts as absent just like null; for example, ProformaId 0 returns
            // "ProformaIdIsRequired" before the employee is checked.
            if(input.ProformaId == null || input.ProformaId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "ProformaIdIsRequired";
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
            // The ?? 0 never applies, because the checks above ruled out null; it only turns int?
            // into int.
            result.Data = await _proformaService.SaveToOrder(input.ProformaId ?? 0, input.EmployeeId ?? 0);
        }
        catch (Exception ex)
        {
            // Exceptions from SaveToOrder end up here, so the caller sees only the exception
            // message.
            result.Succeeded= false;
            result.Data = 0;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
}
