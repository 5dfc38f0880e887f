using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenTreaters;

namespace CrmWebApi.Application.Common.Interfaces.Services.GenTreaters;

/// <summary>
/// GetTreterProfile needs treater, accounting year and contact keys together; GetCustomer filters
/// by type, GetAll by accounting year.
/// </summary>
public interface IGenTreaterService
{
    List<CustomerQueryModel> GetCustomer(int type);
    Response<List<TafziliDto>> GetTafzili2(int treaterId);
    Response<List<ProjectDto>> GetProject();
    GenTreaterProfileDto GetTreterProfile(int pkfTreater, int accYear, int pkfContact);
    List<CustomerQueryModel> GetAll(int accYear);
}
