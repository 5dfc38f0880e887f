using CrmWebApi.Application.Common.Dtos.Tashims;

namespace CrmWebApi.Application.Features.Tashims.Queries;

/// <summary>
/// A sales contract with its payment allocation (tashim): Data.payoffDate is the date the
/// allocation settled it, Data.mandehTashim what remains unpaid.
/// </summary>
public record ContractWithTashimGetByIdQuery(int PkfContract) : IRequest<Response<TashimSellerDto>>;
