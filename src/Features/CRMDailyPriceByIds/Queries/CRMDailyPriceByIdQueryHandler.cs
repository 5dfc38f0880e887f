namespace CrmWebApi.Application.Features.CRMDailyPriceByIds.Queries;

/// <summary>
/// One price list with its lines and their goods, store and project codes and names.
/// </summary>
public class CRMDailyPriceByIdQueryHandler(ISadraUnitOfWork unitOfWork, IMapper mapper)
    : BaseRequestHandler<CRMDailyPriceByIdQuery, Response<CRMDailyPriceByIdQueryDto>>(mapper)
{
    protected override Task<Response<CRMDailyPriceByIdQueryDto>> HandleRequestAsync(CRMDailyPriceByIdQuery input, CancellationToken cancellationToken)
        => GetById(unitOfWork, _mapper, input.PkfCRMDailyPrice, cancellationToken);

    internal static async Task<Response<CRMDailyPriceByIdQueryDto>> GetById(ISadraUnitOfWork unitOfWork, IMapper mapper, int pkfCRMDailyPrice, CancellationToken cancellationToken)
    {
        var dailyPrice = await unitOfWork.CRMDailyPrices.GetAll.AsNoTracking()
            .FirstOrDefaultAsync(r => r.PkfCRMDailyPrice == pkfCRMDailyPrice, cancellationToken);
        if (dailyPrice is null)
            return new Response<CRMDailyPriceByIdQueryDto>(null!, [string.Format(Messages.Errors.NotFoundObject, "لیست قیمت روزانه")]);

        var result = mapper.Map<CRMDailyPriceByIdQueryDto>(dailyPrice);
        result.CrmDailyPriceDetailQueryDtos = await (
            from d in unitOfWork.CRMDailyPriceDetails.GetAll
            where d.FkfCrmDailyPrice == pkfCRMDailyPrice
            join g in unitOfWork.SalGoods.GetAll on d.FkfGood equals g.PkfGood into goods
            from g in goods.DefaultIfEmpty()
            join s in unitOfWork.SalStore.GetAll on d.FkfStore equals s.PkfStore into stores
            from s in stores.DefaultIfEmpty()
            join t in unitOfWork.Treaters.GetAll on d.FkfProject equals t.pkfTreater into projects
            from t in projects.DefaultIfEmpty()
            orderby d.PkfCRMDailyPriceDetail
            select new CRMDailyPriceDetailByIdQueryDto
            {
                PkfCrmDailyPriceDetail = d.PkfCRMDailyPriceDetail,
                FkfGood = d.FkfGood,
                FkfStore = d.FkfStore,
                FkfProject = d.FkfProject,
                Usance = d.Usance,
                UsanceWeight = d.UsanceWeight,
                SalableInventory = d.SalableInventory,
                Fee1 = d.Fee1,
                Fee2 = d.Fee2,
                Discount1 = d.Discount1,
                Discount2 = d.Discount2,
                Description = d.Description,
                validityDateInventoryStart = d.validityDateInventoryStart,
                validityDateInventoryEnd = d.validityDateInventoryEnd,
                goodCode = g.GoodCode,
                goodName = g.GoodName,
                storeCode = s.StoreCode,
                storeName = s.StoreName,
                projectCode = t.treaterCode,
                project = t.fullName
            }).ToListAsync(cancellationToken);
        return new Response<CRMDailyPriceByIdQueryDto>(result);
    }
}

/// <summary>
/// The same read as CRMDailyPriceByIdQuery.
/// </summary>
public class CRMDailyPriceByIdLightQueryHandler(ISadraUnitOfWork unitOfWork, IMapper mapper)
    : BaseRequestHandler<CRMDailyPriceByIdLightQuery, Response<CRMDailyPriceByIdQueryDto>>(mapper)
{
    protected override Task<Response<CRMDailyPriceByIdQueryDto>> HandleRequestAsync(CRMDailyPriceByIdLightQuery input, CancellationToken cancellationToken)
        => CRMDailyPriceByIdQueryHandler.GetById(unitOfWork, _mapper, input.PkfCRMDailyPrice, cancellationToken);
}
