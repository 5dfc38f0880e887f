/*
 * Creates a pay-detail row by mapping the command into a SalProformaPayDetail, inserting it
 * through the unit of work and committing. On success it returns the new row's key. Any exception
 * is caught and turned into a failed Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Create;
public class SalProformaPayDetailCreateCommandHandler : BaseRequestHandler<SalProformaPayDetailCreateCommand, Response<int>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    public SalProformaPayDetailCreateCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<int>> HandleRequestAsync(SalProformaPayDetailCreateCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        try
        {
            // The command's fields become a new entity instance, which is then the same object
            // inserted and later read for its key.
            var salProformaPayDetail = _mapper.Map<SalProformaPayDetail>(input);
            _unitOfWork.SalProformaPayDetails.Insert(salProformaPayDetail);
            await _unitOfWork.Commit(cancellationToken);
            // The key is read only after Commit, so any key assigned while saving is the one
            // returned.
            result.Data = salProformaPayDetail.PkfSalProformaPayDetail;
        }
        catch (Exception ex)
        {
            // Failure yields Succeeded false and Data 0, with the raw exception text in Messages
            // and a fixed user-facing message in ErrorList.
            result.Succeeded = false;
            result.Data = 0;
            result.Messages = ex.Message;
            result.ErrorList = new List<string> { "خطایی در هنگام ایجاد شیوه پرداخت رخ داده است." };
        }
        return result;
    }
}
