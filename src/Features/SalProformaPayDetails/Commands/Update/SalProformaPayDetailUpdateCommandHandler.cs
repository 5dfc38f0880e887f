/*
 * Updates a pay detail without first loading the stored row. The command is mapped into a new
 * SalProformaPayDetail, passed to the repository's Update and committed through the unit of work.
 * The entity's key is then returned.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Commands.Update;
public class SalProformaPayDetailUpdateCommandHandler : BaseRequestHandler<SalProformaPayDetailUpdateCommand, Response<int>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    public SalProformaPayDetailUpdateCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<int>> HandleRequestAsync(SalProformaPayDetailUpdateCommand input, CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        try
        {
            // Because the entity is built from the command alone, fields omitted in the request
            // reach Update with whatever the mapping produces from their defaults.
            var salProformaPayDetail = _mapper.Map<SalProformaPayDetail>(input);
            _unitOfWork.SalProformaPayDetails.Update(salProformaPayDetail);
            await _unitOfWork.Commit(cancellationToken);
            // On success, Data returns the key carried in from the command.
            result.Data = salProformaPayDetail.PkfSalProformaPayDetail;
        }
        catch (Exception ex)
        {
            // A failure sets Succeeded false and Data 0, keeps the exception text in Messages and
            // adds a fixed user-facing message to ErrorList.
            result.Succeeded = false;
            result.Data = 0;
            result.Messages = ex.Message;
            result.ErrorList = new List<string> { "خطایی در هنگام ویرایش شیوه پرداخت رخ داده است." };
        }
        return result;
    }
}
