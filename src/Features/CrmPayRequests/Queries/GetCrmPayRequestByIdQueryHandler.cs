/*
 * Finds one payment request by key and reports a missing one as an error message instead of
 * throwing.
 */
namespace CrmWebApi.Application.Features.CrmPayRequests.Queries;

public class GetCrmPayRequestByIdQueryHandler(ISadraUnitOfWork unitOfWork, IMapper mapper)
    : BaseRequestHandler<GetCrmPayRequestByIdQuery, Response<CrmPayRequestDto>>(mapper)
{
    protected override async Task<Response<CrmPayRequestDto>> HandleRequestAsync(GetCrmPayRequestByIdQuery input, CancellationToken cancellationToken)
    {
        // ProjectTo reads only the DTO's columns through the mapping configuration; an unknown key
        // leaves data null.
        var data = await unitOfWork.CrmPayRequests.GetAll.Where(r => r.PkfCrmPayRequest == input.PkfCrmPayRequest)
            .ProjectTo<CrmPayRequestDto>(_mapper.ConfigurationProvider).FirstOrDefaultAsync(cancellationToken);
        if (data == null)
            return new Response<CrmPayRequestDto>(string.Format(Messages.Errors.NotFoundObject, " دستور پرداخت با شناسه " + input.PkfCrmPayRequest));
        return new Response<CrmPayRequestDto>(data);
    }
}
