using CrmWebApi.Application.Common.Dtos.Weights;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;

namespace CrmWebApi.Application.Features.Tashims.Queries;

/// <summary>
/// A sales contract with its payment allocation (tashim): Data.payoffDate is the date the
/// allocation settled it, Data.mandehTashim what remains unpaid.
/// </summary>
public record ContractWithTashimGetByIdQuery(int PkfContract) : IRequest<Response<ContractWithTashimDto>>;

public class ContractWithTashimGetByIdQueryHandler(ISaleService saleService) : BaseRequestHandler<ContractWithTashimGetByIdQuery, Response<ContractWithTashimDto>>
{
    protected override async Task<Response<ContractWithTashimDto>> HandleRequestAsync(ContractWithTashimGetByIdQuery input, CancellationToken cancellationToken)
    {
        var contract = await saleService.getListPortionAllExport(input.PkfContract);
        if (contract == null)
            return new Response<ContractWithTashimDto>(null, new List<string> { string.Format(Messages.Errors.NotFoundObject, "فاکتور") });
        return new Response<ContractWithTashimDto>(contract);
    }
}
