/*
 * Contract returning KindTafzili and Moein lists for a given accounting year id.
 */
using CrmWebApi.Application.Common.Dtos.Accountings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.Services.Accounting;

public interface IAccountingService
{
    List<KindTafziliDto> GetKindTafzilis(int accYearId);
    List<MoeinDto> GetMoeins(int accYearId);
}
