/*
 * Deletes a daily price list together with its detail rows, but only when the list exists and no
 * proforma refers to it. The handler loads the header by key and asks the proforma service for
 * proformas whose FkfCRMDailyPrice matches. If none do, it marks each detail row and then the
 * header for deletion and removes them in one commit. It returns false with a message when the
 * list is missing, when a proforma refers to it, or when an exception occurs.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMDailyPrices;
using CrmWebApi.Application.Common.Dtos.CrmDailyPriceDetails;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Resources;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;
public class DeleteIfNotHasProformaCommand :IRequest<Response<bool>>
{
    public int PkfCRMDailyPrice { get; set; }
}

public class DeleteIfNotHasProformaCommandHandler : BaseRequestHandler<
DeleteIfNotHasProformaCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IProformaService _proformaService;
    public DeleteIfNotHasProformaCommandHandler(IProformaService proformaService,
        ISylerioUnitOfWork unitOfWork,
        IMapper mapper, IDateTimeProvider dateTimeProvider)
      : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
        _proformaService = proformaService;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(
        DeleteIfNotHasProformaCommand input,
        CancellationToken cancellationToken)
    {
        Response<bool> response;
        try
        {
            // A key that matches no list stops here before the proforma service is called.
            var currentItem = await _unitOfWork.CRMDailyPrices.GetAll.FirstOrDefaultAsync(r => r.PkfCRMDailyPrice == input.PkfCRMDailyPrice);
            if (currentItem == null)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });

            // The filter is text with the key appended; for key 42 it reads "
            // FkfCRMDailyPrice=42". The key is an int, so the appended part holds only digits and
            // possibly a minus sign.
            var getAllProformaByFkfDailyPrice = _proformaService.SelectAll(" FkfCRMDailyPrice=" + input.PkfCRMDailyPrice.ToString());
            if (getAllProformaByFkfDailyPrice != null && getAllProformaByFkfDailyPrice.Count > 0)
                return new Response<bool>(isSuccess: false, new List<string> { string.Format(Resources.Messages.Errors.DailyPriceExistsInProforma, getAllProformaByFkfDailyPrice[0].pkfProforma) });

            // All rows of the list are loaded and deleted one by one; a list with no rows just
            // skips the loop.
            var dailyPriceDetails = await _unitOfWork.CRMDailyPriceDetails.GetAll.Where(r => r.FkfCrmDailyPrice == input.PkfCRMDailyPrice).ToListAsync();
            foreach (var item in dailyPriceDetails)
            {
                _unitOfWork.CRMDailyPriceDetails.Delete(item);
            }
            _unitOfWork.CRMDailyPrices.Delete(currentItem);
            // One commit removes the rows and the header together; an exception here is returned
            // as a false response with its message.
            await _unitOfWork.Commit(cancellationToken, withDateTrace: false ,withEditUser: false);
            response = new Response<bool>(isSuccess: true);
        }
        catch (Exception ex)
        {
            response = new Response<bool>(isSuccess: false, new List<string> { ex.Message });
        }

        return response;
    }
    
}
