/*
 * Lists sale units as PublicReturnDto rows wrapped in a Response, with no filter.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Base;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface ISalUnitService
{
    Response<List<PublicReturnDto>> Get();
}
