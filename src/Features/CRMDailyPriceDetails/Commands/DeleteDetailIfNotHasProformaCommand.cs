/*
 * Deletes one daily price detail row unless a proforma already uses it. The command carries the
 * row key and an account year. The handler loads the row without tracking and asks the proforma
 * service for proformas on the row's daily price. It refuses the delete when any of those
 * proformas has the row's project, store and goods in that year. Otherwise it deletes and commits,
 * and any exception comes back as a failed response holding the exception message.
 */
using CleanArchitecture.Application.Common.Models;
using System.ComponentModel.DataAnnotations;

using MediatR;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Features;
using AutoMapper;
using Resources;
using Microsoft.EntityFrameworkCore;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using System.Diagnostics.Contracts;

namespace CrmWebApi.Application.Features.CRMDailyPriceDetails.Commands;

public class DeleteDetailIfNotHasProformaCommand : IRequest<Response<bool>>
{
    public int PkfCRMDailyPriceDetail { get; set; }
    /// <summary>
    /// A private field with accessor methods, not a property, so serializers leave it alone and it
    /// stays 0 unless the caller sets it with SetAccYear before sending.
    /// </summary>
    private int accYear;

    public int GetAccYear()
    {
        return accYear;
    }


    public void SetAccYear(int value)
    {
        accYear = value;
    }
}
public  class DeleteDetailIfNotHasProformaCommandHandler(IProformaService proformaService, ISylerioUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider)
        : BaseRequestHandler<DeleteDetailIfNotHasProformaCommand, Response<bool>>(mapper)
    {
        private readonly ISylerioUnitOfWork _unitOfWork = unitOfWork;
        private readonly IDateTimeProvider _dateTimeProvider = dateTimeProvider;
        private readonly IProformaService _proformaService = proformaService;

        protected override async Task<Response<bool>> HandleRequestAsync(DeleteDetailIfNotHasProformaCommand input, CancellationToken cancellationToken)
        {
            Response<bool> result;
            try
            {
                CRMDailyPriceDetail? currentItem = await _unitOfWork.CRMDailyPriceDetails
                    .GetAll.AsNoTracking().FirstOrDefaultAsync(r => r.PkfCRMDailyPriceDetail == input.PkfCRMDailyPriceDetail);
                if (currentItem == null)
                {
                    return new Response<bool>(false, [string.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه")]);
                }

                // The filter is a SQL-style text fragment, so only the price list narrows the
                // query here; project, year, store and goods are compared in memory on the
                // returned list.
                var getAllProformaByFkfDailyPrice = _proformaService.SelectAll(
                    $" FkfCRMDailyPrice={currentItem.FkfCrmDailyPrice}");
                // A null result from the service counts as no proformas, so the delete goes ahead.
                if(getAllProformaByFkfDailyPrice!=null && getAllProformaByFkfDailyPrice.Any(r=>r.FkfProject==currentItem.FkfProject
                    && r.accYear==input.GetAccYear()&& r.FkfStore==currentItem.FkfStore && r.FkfGoods==currentItem.FkfGood))
                {
                return new Response<bool>(false, [string.Format(Messages.Errors.DailyPriceDetailExistsInProformaDetails)]);
                }
                _unitOfWork.CRMDailyPriceDetails.Delete(currentItem!);
                await _unitOfWork.Commit(cancellationToken);
                result = new Response<bool>(true);
            }
            catch (Exception ex)
            {
                // Lookup, delete and commit errors all end here as a false response instead of
                // propagating to the caller.
                result = new Response<bool>(false, [ex.Message]);
            }
            return result;
        }
    }
