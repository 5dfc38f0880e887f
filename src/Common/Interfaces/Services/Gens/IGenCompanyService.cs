/*
 * Exposes one synchronous call with no arguments that returns a GenCompanyDto.
 */
using CrmWebApi.Application.Common.Dtos.Gens;

namespace CrmWebApi.Application.Common.Interfaces.Services.Gens;

public interface IGenCompanyService
{
    GenCompanyDto GetCompanyName();
}
