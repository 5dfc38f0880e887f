/*
 * Returns form types as PublicReturnDto rows in a Response, filtered by a search string.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Base;

namespace CrmWebApi.Application.Common.Interfaces.Services.Sales;

public interface IFormTypeService
{
    Response<List<PublicReturnDto>> Get(string searchStr);

}
