/*
 * Deletes one pay detail by key. It looks the row up through the repository's GetAll query and,
 * when a row is found, deletes it and commits through the unit of work. The handler reports three
 * outcomes: deleted, not found, or failed with an exception.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Delete;

public class SalProformaPayDetailDeleteCommandHandler : BaseRequestHandler<SalProformaPayDetailDeleteCommand, Response<bool>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    public SalProformaPayDetailDeleteCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<bool>> HandleRequestAsync(SalProformaPayDetailDeleteCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<bool>();
        try
        {
            // FirstOrDefaultAsync returns null when no row has the requested key, which selects
            // the not-found branch below instead of throwing.
            var salProformaPayDetail = await _unitOfWork.SalProformaPayDetails.GetAll.FirstOrDefaultAsync(x => x.PkfSalProformaPayDetail == input.PkfSalProformaPayDetail);

            if (salProformaPayDetail != null)
            {
                // Delete and Commit run only for a row that was found, so nothing is committed for
                // a missing key.
                _unitOfWork.SalProformaPayDetails.Delete(salProformaPayDetail);
                await _unitOfWork.Commit(cancellationToken);
                result.Data = true;
                result.Succeeded = true;
            }
            else
            {
                // A missing row is reported as Succeeded false and Data false, but unlike the
                // exception path it leaves Messages and ErrorList unset.
                result.Data = false;
                result.Succeeded = false;
            }


        }
        catch (Exception ex)
        {
            // Any exception from the lookup, Delete or Commit lands here, so the caller gets a
            // failed Response instead of an exception.
            result.Succeeded = false;
            result.Data = false;
            result.Messages = ex.Message;
            result.ErrorList = new List<string> { "خطایی در هنگام حذف شیوه پرداخت رخ داده است." };
        }
        return result;
    }
}
