/*
 * Renames a contact relation type and sets its active flag. The input is checked first, then the
 * row is read untracked and the two fields are copied onto it. Update and Commit write it back,
 * and each failed check returns an error Response instead of throwing.
 */
namespace CrmWebApi.Application.Features.CRMContactRelationTypes.Commands;

/// <summary>
/// CRMContactRelationTypeUpdateCommandHandler
/// </summary>
public class CRMContactRelationTypeUpdateCommandHandler(ISadraUnitOfWork unitOfWork
        , IMapper mapper
        , IDateTimeProvider dateTimeProvider) : BaseRequestHandler<CRMContactRelationTypeUpdateCommand, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork = unitOfWork;
    private readonly IMapper _mapper = mapper;
    private readonly IDateTimeProvider dateTimeProvider = dateTimeProvider;

    protected override async Task<Response<int>> HandleRequestAsync(CRMContactRelationTypeUpdateCommand model, CancellationToken cancellationToken)
    {
        // The checks run in this order, so a non-positive id is reported even when Title is also
        // empty.
        if (model.PkfCRMContactRelationType <= 0)
            return new Response<int>(string.Format(Messages.Errors.GreaterThanZero, "PkfCRMContactRelationType(شناسه ارتباط مخاطب)"));
        if (string.IsNullOrEmpty(model.Title))
            return new Response<int>(string.Format(Messages.Errors.InvalidValue, "Title(عنوان)"));

        var item = await _unitOfWork.CRMContactRelationTypes
                        .GetAll.AsNoTracking()
                        .FirstOrDefaultAsync(r => r.PkfCRMContactRelationType == model.PkfCRMContactRelationType);

        if (item is null)
            return new Response<int>(string.Format(Messages.Errors.NotFoundObject, $"PkfCRMContactRelationType={model.PkfCRMContactRelationType}"));

        item.Title = model.Title;
        item.IsActive = model.IsActive;

        // The entity was loaded with AsNoTracking, so Update is what attaches it and marks it
        // modified before Commit saves.
        _unitOfWork.CRMContactRelationTypes.Update(item);
        await _unitOfWork.Commit(cancellationToken);

        return new Response<int>(item.PkfCRMContactRelationType);
    }

}
