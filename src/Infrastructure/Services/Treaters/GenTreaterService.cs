/*
 * Lists the parties of one accounting year with their city and province titles, ordered by party
 * code. It uses a single no-tracking EF query built from two left joins.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces.Services.GenTreaters;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;
using Party = General.Entity.Treater;

namespace CrmWebApi.Infrastructure.Services.Treaters;

/// <summary>
/// GetAll is the only member here that reads data; the other members throw NotSupportedException
/// when called.
/// </summary>
public class GenTreaterService(CrmDbContext context) : IGenTreaterService
{
    /// <summary>
    /// Every party of the accounting year, with its city and province.
    /// </summary>
    public List<CustomerQueryModel> GetAll(int accYear)
        => (from t in context.Set<Party>().AsNoTracking()
            join c in context.Set<GenCity>() on t.FkfCity equals c.PkfCity into cities
            from c in cities.DefaultIfEmpty()
            join s in context.Set<GenState>() on c.FkfState equals s.PkfState into states
            from s in states.DefaultIfEmpty()
            where t.accYear == accYear
            orderby t.treaterCode
            select new CustomerQueryModel
            {
                // The query runs in the database, so a party with no matching city or state keeps
                // its row, with null titleCity or stateTitle, instead of being dropped.
                pkfTreater = t.pkfTreater, name = t.name, famile = t.famile, fullName = t.fullName, treaterCode = t.treaterCode,
                type = t.type, mobile = t.mobile, mail = t.mail, fkfCity = t.FkfCity, address = t.address,
                economicCode = t.economicCode, regNumber = t.regNumber, titleCity = c.TitleCity, stateTitle = s.StateTitle
            }).ToList();

    /// <summary>
    /// This member and the three after it throw at call time.
    /// </summary>
    public List<CustomerQueryModel> GetCustomer(int type) => throw new NotSupportedException();
    public Response<List<TafziliDto>> GetTafzili2(int treaterId) => throw new NotSupportedException();
    public Response<List<ProjectDto>> GetProject() => throw new NotSupportedException();
    public GenTreaterProfileDto GetTreterProfile(int pkfTreater, int accYear, int pkfContact) => throw new NotSupportedException();
}
