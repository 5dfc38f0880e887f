using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Features.CrmPayTypes.Queries;

/// <summary>
/// One payment type in the list GetCrmPayTypesQuery returns, projected from CrmPayType.
/// </summary>
public class CrmPayTypeListDto : IMapFrom<CrmPayType>
{
    public int PkfCrmPayType { get; set; }
    public string? Title { get; set; }
}
