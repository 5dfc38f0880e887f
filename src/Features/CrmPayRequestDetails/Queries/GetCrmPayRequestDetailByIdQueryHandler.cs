/*
 * Loads one payment-request line by key through an inner join with its request, and copies the
 * columns of both into the DTO inside the query. A line that is not found comes back as a response
 * carrying an error message, not as an exception.
 */
using CrmWebApi.Application.Features.CrmPayRequests.Queries;

namespace CrmWebApi.Application.Features.CrmPayRequestDetails.Queries;

/// <summary>
/// One payment-request line with the request it belongs to.
/// </summary>
public class GetCrmPayRequestDetailByIdQueryHandler(ISylerioUnitOfWork unitOfWork)
    : IRequestHandler<GetCrmPayRequestDetailByIdQuery, Response<CrmPayRequestDetailDto>>
{
    public async Task<Response<CrmPayRequestDetailDto>> Handle(GetCrmPayRequestDetailByIdQuery input, CancellationToken cancellationToken)
    {
        // The inner join also drops a line whose request row is absent, so such a line reads as
        // not found.
        var data = await (from d in unitOfWork.CrmPayRequestDetails.GetAll
                          join r in unitOfWork.CrmPayRequests.GetAll on d.FkfCrmPayRequest equals r.PkfCrmPayRequest
                          where d.PkfCrmPayRequestDetail == input.PkfCrmPayRequestDetail
                          select new CrmPayRequestDetailDto
                          {
                              // Every line field is copied one to one; the nested request gets
                              // only the four fields that CrmPayRequestDto holds.
                              PkfCrmPayRequestDetail = d.PkfCrmPayRequestDetail,
                              UID = d.UID,
                              FkfCrmPayRequest = d.FkfCrmPayRequest,
                              FkfCrmPayType = d.FkfCrmPayType,
                              FkfBankTreater = d.FkfBankTreater,
                              Price = d.Price,
                              Description = d.Description,
                              ReceiverName = d.ReceiverName,
                              PayDate = d.PayDate,
                              SerialDate = d.SerialDate,
                              SerialNo = d.SerialNo,
                              FkfGetPay = d.FkfGetPay,
                              FkfGetPayDetail = d.FkfGetPayDetail,
                              CurrentCrmPayRequest = new CrmPayRequestDto
                              {
                                  PkfCrmPayRequest = r.PkfCrmPayRequest,
                                  AccYear = r.AccYear,
                                  Serial = r.Serial,
                                  UID = r.UID
                              }
                          }).FirstOrDefaultAsync(cancellationToken);
        // The message format gets a label followed by the requested key, so the caller sees which
        // key was missing.
        if (data == null)
            return new Response<CrmPayRequestDetailDto>(string.Format(Messages.Errors.NotFoundObject, " اطلاعات با شناسه " + input.PkfCrmPayRequestDetail));
        return new Response<CrmPayRequestDetailDto>(data);
    }
}
