/*
 * Lists all pay details exposed by the repository's GetAll query. Unlike the projection-based list
 * handlers, it first loads full entities with ToListAsync, honouring the cancellation token, and
 * then maps the loaded list to DTOs in memory. Exceptions from loading or mapping become a failed
 * Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Interfaces.Repository;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using CleanArchitecture.Application.Features;

namespace CrmWebApi.Application.Features.SalProformaPayDetails.Querys.GetAll;
public class SalProformaPayDetailGetAllQueryHandler : BaseRequestHandler<SalProformaPayDetailGetAllQuery, Response<List<SalProformaPayDetailDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    public SalProformaPayDetailGetAllQueryHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<List<SalProformaPayDetailDto>>> HandleRequestAsync(SalProformaPayDetailGetAllQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<SalProformaPayDetailDto>>();
        try
        {
            // Materialising the entities here means the mapping below runs on loaded objects, not
            // inside the database query.
            var salProformaPayDetails = await _unitOfWork.SalProformaPayDetails.GetAll.
                                              ToListAsync(cancellationToken);

            result.Data = _mapper.Map<List<SalProformaPayDetailDto>>(salProformaPayDetails);
        }
        catch (Exception ex)
        {
            result.Succeeded = false;
            // On failure Data is null rather than an empty list, so callers must check Succeeded
            // or handle a null list.
            result.Data = null;
            result.Messages = ex.Message;
            result.ErrorList = new List<string> { "خطایی در هنگام نمایش لیست شیوه پرداخت رخ داده است." };
        }
        return result;
    }

}
