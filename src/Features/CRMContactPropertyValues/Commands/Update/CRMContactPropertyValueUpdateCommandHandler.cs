/*
 * Loads a contact property value by key, copies the DTO onto it, stamps the editor and edit time,
 * then commits.
 */
namespace CrmWebApi.Application.Features.CRMContactPropertyValues.Commands.Update;

public class CRMContactPropertyValueUpdateCommandHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
    : BaseRequestHandler<CRMContactPropertyValueUpdateCommand, Response<int>>(mapper)
{
    protected override async Task<Response<int>> HandleRequestAsync(CRMContactPropertyValueUpdateCommand input, CancellationToken cancellationToken)
    {
        var dto = input.CRMContactPropertyValueUpdateDto;
        var item = await unitOfWork.CRMContactPropertyValues.GetAll
            .FirstOrDefaultAsync(x => x.PKFPropertyValue == dto.PKFPropertyValue, cancellationToken);
        if (item == null)
            return new Response<int>(string.Format(Messages.Errors.NotFoundObject, $"PKFPropertyValue={dto.PKFPropertyValue}"));

        // Maps into the existing instance. The editor fields are set afterwards, so the mapper's
        // copy cannot overwrite them.
        _mapper.Map(dto, item);
        item.FldEditor = input.Username;
        // Local server time, not UTC.
        item.FldEditDate = DateTime.Now;
        await unitOfWork.Commit(cancellationToken);

        return new Response<int>(item.PKFPropertyValue);
    }
}
