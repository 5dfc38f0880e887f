/*
 * Reads one contact without tracking and maps it to CRMContactGetDto. It then fills Tell and
 * Mobile from the contact's property values with two more queries.
 */
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CRMContact.Queries;

public class CRMContactGetByIdQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
    : BaseRequestHandler<CRMContactGetByIdQuery, Response<CRMContactGetDto>>(mapper)
{
    protected override async Task<Response<CRMContactGetDto>> HandleRequestAsync(CRMContactGetByIdQuery input, CancellationToken cancellationToken)
    {
        // SingleOrDefaultAsync returns null when no row matches and throws if more than one row
        // has this key.
        var data = await unitOfWork.CRMContact.GetAll.AsNoTracking()
            .SingleOrDefaultAsync(s => s.PkfContact == input.pkfContact, cancellationToken);
        if (data == null)
            return new Response<CRMContactGetDto>(string.Format(Messages.Errors.NotFoundObject, "مخاطب"));

        var viewModel = _mapper.Map<CRMContactGetDto>(data);
        // These assignments replace anything the mapper put in Tell and Mobile, and a contact with
        // no such property gets null.
        viewModel.Tell = await unitOfWork.CRMContactPropertyValues.GetAll
            .Where(x => x.FkfCustomer == data.PkfContact && x.FkfProperty == (int)EContactProperty.Phone).Select(y => y.UserValue)
            .FirstOrDefaultAsync(cancellationToken);
        viewModel.Mobile = await unitOfWork.CRMContactPropertyValues.GetAll
            .Where(x => x.FkfCustomer == data.PkfContact && x.FkfProperty == (int)EContactProperty.Mobile).Select(y => y.UserValue)
            .FirstOrDefaultAsync(cancellationToken);
        return new Response<CRMContactGetDto>(viewModel, true);
    }
}
