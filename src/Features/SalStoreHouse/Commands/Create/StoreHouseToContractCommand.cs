/*
 * Links a store house to a contract for an employee. The command carries both ids. The handler
 * checks each id and then hands them to IStoreHouseService.SaveToContract, putting the returned
 * int in Data. Every failure path, whether a missing id or an exception, returns a Response with
 * Succeeded false, Data 0 and a message string.
 */
using AutoMapper;
using CleanArchitecture.Application.Features;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using System;
using System.Threading.Tasks;
using System.Threading;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;

namespace CrmWebApi.Application.Features.SalStoreHouse.Commands.Create;
/// <summary>
/// Holds the store-house id shared with the command, which adds the employee id on top.
/// </summary>
public class StoreHouseToContractModel
{
    public int? StoreHouseId { get; set; }
}
public class StoreHouseToContractCommand: StoreHouseToContractModel, IRequest<Response<int>>
{
    public int? EmployeeId { get; set; }
}

public class StoreHouseToContractCommandHandler : BaseRequestHandler<StoreHouseToContractCommand, Response<int>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IStoreHouseService iStoreHouseService;

    public StoreHouseToContractCommandHandler(ISadraUnitOfWork unitOfWork,
            IMapper mapper, IStoreHouseService storeHouseService
            ) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        iStoreHouseService = storeHouseService;
    }
        protected override async Task<Response<int>> HandleRequestAsync(StoreHouseToContractCommand input, CancellationToken cancellationToken)
        {
        var result = new Response<int>();
        try
        {
            // Null and 0 both count as missing. This check comes before the employee check, so
            // when both ids are absent only StoreHouseIdIsRequired is reported.
            if (input.StoreHouseId == null || input.StoreHouseId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "StoreHouseIdIsRequired";
                result.ErrorList = null;
                return result;
            }

            if (input.EmployeeId == null || input.EmployeeId == 0)
            {
                result.Succeeded = false;
                result.Data = 0;
                result.Messages = "EmployeeIdIsRequired";
                result.ErrorList = null;
                return result;
            }

            // Both ids were checked above, so the `?? 0` fallbacks never apply here. The service's
            // int result becomes Data.
            result.Data = await iStoreHouseService.SaveToContract(input.StoreHouseId ?? 0, input.EmployeeId??0);
        }

        catch (Exception ex)
        {
            // Any exception from the service is caught and turned into a failed Response carrying
            // the exception's message instead of being rethrown.
            result.Succeeded = false;
            result.Data = 0;
            result.Messages = ex.Message;
            result.ErrorList = null;
        }
        return result;
    }
    }
