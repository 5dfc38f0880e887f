/*
 * Returns the general bank list without any year filter.
 */
using CrmWebApi.Application.Common.Dtos.Banks;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Services.Banks
{
    public interface IGenBankService
    {
        List<GenBankDto> GetBankList();
    }
}
