/*
 * Builds a short contact list for a search box. It joins contacts to their phone property values,
 * optionally narrows the rows by a search term, and then groups the rows in memory so that each
 * contact appears once with its phones joined by commas. The database query must be run before the
 * grouping and string aggregation happen.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.CRMContact.Queries
{

    public class CRMContactGetShortListQueryHandler : BaseRequestHandler<CRMContactGetShortListQuery, Response<List<CRMContactWithPropertyValueGetDto>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
        public CRMContactGetShortListQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork)
           : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }
        protected override async Task<Response<List<CRMContactWithPropertyValueGetDto>>> HandleRequestAsync(CRMContactGetShortListQuery input, CancellationToken cancellationToken)
        {
            // A null search term is treated as empty, and surrounding spaces are trimmed so that
            // input made only of spaces disables the filter.
            string searchStr = input.searchStr == null ? string.Empty : input.searchStr.Trim();
            // These are inner joins, so a contact with no Phone property value never appears,
            // whatever the search term.
            var queryable = _unitOfWork.CRMContact.GetAll
                  .Join(_unitOfWork.CRMContactPropertyValues.GetAll, con => con.PkfContact, val => val.FkfCustomer,
                          (con, val) => new
                          {
                              con,
                              val
                          })
                          .Join(_unitOfWork.CRMContactProperties.GetAll,
                              conval => conval.val.FkfProperty,
                              prop => prop.PKFProperty,
                              (conval, prop) => new
                              {
                                  conval.con.PkfContact,
                                  conval.con.FkfTreater,
                                  conval.con.Name,
                                  conval.con.Family,
                                  conval.val.UserValue,
                                  prop.PKFProperty
                              })
                          .Where(x => x.PKFProperty == (int)EContactProperty.Phone);
            // The filter works on phone rows. A match on name or family keeps all of that
            // contact's phones, while a match only on a number keeps only the matching phone rows.
            if (searchStr.Length > 0)
            {
                queryable=queryable.Where(x => x.Name.Contains(searchStr) ||
                                                       x.Family.Contains(searchStr) ||
                                                       x.UserValue.Contains(searchStr));
            }
            // This materialises the rows, so the grouping and Aggregate below run in memory rather
            // than in the database.
            var shortList = await queryable.ToListAsync();

            // Grouping on key, treater, name and family gives one entry per contact. For example,
            // phones "111" and "222" aggregate as "" then "111" then "111,222".
            var result = shortList.GroupBy(x => new { x.PkfContact, x.FkfTreater, x.Name, x.Family }).Select(y =>
                            new
                            {
                                y.Key.PkfContact,
                                y.Key.FkfTreater,
                                y.Key.Name,
                                y.Key.Family,
                                Phones = y.AsEnumerable()
                            }).ToList().Select(q => new CRMContactWithPropertyValueGetDto
                            {
                                PkfContact = q.PkfContact,
                                FkfTreater = q.FkfTreater,
                                Name = q.Name,
                                Family = q.Family,
                                UserValue = q.Phones.Aggregate("", (acc, t) => (acc == "" ? "" : acc + ",") +
                                       t.UserValue)
                            });
            // Each group already produces a single DTO, and what Distinct removes depends on how
            // the DTO type defines equality.
            return new Response<List<CRMContactWithPropertyValueGetDto>>(result.ToList().Distinct().ToList()
                       , true);
        }
    }
}
