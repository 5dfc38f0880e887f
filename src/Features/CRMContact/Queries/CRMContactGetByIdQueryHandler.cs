using CrmWebApi.Application.Common.Dtos.CRMContact;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

public class CRMContactGetByIdQueryHandler : BaseRequestHandler<CRMContactGetByIdQuery, Response<CRMContactGetDto>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public CRMContactGetByIdQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<CRMContactGetDto>> HandleRequestAsync(CRMContactGetByIdQuery input, CancellationToken cancellationToken)
    {
        var data = await _unitOfWork.CRMContact.GetAll.AsNoTracking()
            .FirstOrDefaultAsync(c => c.PkfContact == input.pkfContact, cancellationToken);
        if (data == null)
            return new Response<CRMContactGetDto>(null, [string.Format(Messages.Errors.NotFoundObject, "مخاطب " + input.pkfContact)]);
        return new Response<CRMContactGetDto>(_mapper.Map<CRMContactGetDto>(data));
    }
}
