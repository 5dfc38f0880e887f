/*
 * Builds a CrmRequestGood in Pending status from the command's fields and stamps it with the
 * current Persian and Gregorian dates from IDateTimeProvider. It maps each command detail into a
 * child line, inserts the whole graph through the unit of work and commits. It returns
 * PkfCrmRequestGood as it stands after Commit.
 */
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.CRMRequestGoods.Commands.AddCRMRequestGood;

/// <summary>
/// Stores a pending goods request with its lines, as the command's fields give them, and returns its key.
/// </summary>
public class AddCRMRequestGoodsCommandHandler : IRequestHandler<AddCRMRequestGoodsCommand, int>
{
    private readonly ISadraUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IDateTimeProvider _dateTimeProvider;

    public AddCRMRequestGoodsCommandHandler(ISadraUnitOfWork unitOfWork, IMapper mapper, IDateTimeProvider dateTimeProvider)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
        _dateTimeProvider = dateTimeProvider;
    }

    public async Task<int> Handle(AddCRMRequestGoodsCommand request, CancellationToken cancellationToken)
    {
        // CreateDate takes the Persian date text and CreateDateM takes the Gregorian date, both
        // read at the same moment.
        var entity = new CrmRequestGood
        {
            FkfProject = request.FkfProject,
            FkfStore = request.FkfStore,
            FkfTreater = request.FkfTreater,
            Description = request.Description,
            FkfStatus = (int)Sale_Entity.Enums.CrmRequestGoodStatus.Pending,
            CreateDate = await _dateTimeProvider.GetCurrentDatePersianAsync(),
            CreateDateM = await _dateTimeProvider.GetCurrentDateAsync()
        };
        // RequestedDate is optional. When it is null or empty, both requested-date fields stay
        // unset. Otherwise the Persian text is kept after ToEngNumber rewrites its digits, and it
        // is also converted to a Gregorian DateOnly.
        if (!string.IsNullOrEmpty(request.RequestedDate))
        {
            entity.RequestedDate = _dateTimeProvider.ToEngNumber(request.RequestedDate);
            entity.RequestedDateM = DateOnly.FromDateTime(_dateTimeProvider.ToMiladiDate(request.RequestedDate));
        }
        // Lines go into the entity's own collection before Insert, so the one Insert and Commit
        // below carry the header and all its lines together.
        foreach (var item in request.CRMRequestGoodDetail)
            entity.CrmRequestGoodDetails.Add(_mapper.Map<CrmRequestGoodDetail>(item));

        _unitOfWork.CrmRequestGoods.Insert(entity);
        await _unitOfWork.Commit(cancellationToken);
        return entity.PkfCrmRequestGood;
    }
}
