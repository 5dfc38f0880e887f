/*
 * Lists the proformas a caller's filter selects, with their lines, in two queries. The filter text
 * becomes the where clause of a subquery over salproforma, and the whole statement passes through
 * TSqlDialect.ToPostgres. The lines of all returned keys are then fetched together and attached to
 * their proformas in memory.
 */
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using Dapper;
using SqlServerDialect;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class ProformaService
{
    /// <summary>
    /// The proformas that the caller's where-fragment over salproforma's columns selects, each with its lines.
    /// </summary>
    public List<ProformaGetViewDto> SelectAll(string SearchStr)
    {
        var connection = context.Database.GetDbConnection();
        // Because it sits inside the subquery, the filter sees only salproforma's own columns,
        // before the contact join.
        var proformas = connection.Query<ProformaGetViewDto>(TSqlDialect.ToPostgres(
            $@"select p.pkfproforma as ""PkfProforma"", p.pkfproforma as ""pkfProforma"", p.uidperforma, p.fkfcrmdailyprice, p.fkfcontact, p.fkfgoods, p.accyear,
                      p.serial::text as serial, p.vat::float8 as vat, p.memo, p.address, p.banks, p.fkfproject,
                      p.fkfstore, p.payoffdate, p.fkfcreateuser as userid, p.usance, p.islegal, p.weight,
                      p.deliverymethodbaseinfo, trim(concat(c.name, ' ', c.family)) as contactname
               from (select * from salproforma where {SearchStr}) p
               left join crmcontact c on c.pkfcontact = p.fkfcontact
               order by p.pkfproforma")).ToList();
        // any(@ids) takes every key as one array parameter, and an empty array returns no lines.
        // The project name comes through each line's proforma.
        var lines = connection.Query<ProformaDetailGetViewDto>(
            @"select d.pkfproformadetail, d.fkfproforma, d.fkfstore, d.fkfgoods, d.fkfgoods as fkfgood,
                     d.amount1::float8 as amount1, d.amount2::float8 as amount2, d.fee, d.discountp,
                     d.memo, d.discountpercent::float8 as discountpercent, d.feeagreement::float8 as feeagreement,
                     d.calcbase as fkfcalcbase, s.storename, g.goodcode, g.goodname, coalesce(t.fullname, t.name) as project
              from salproformadetail d
              left join salstore s on s.pkfstore = d.fkfstore
              left join salgoods g on g.pkfgood = d.fkfgoods
              left join salproforma p on p.pkfproforma = d.fkfproforma
              left join gentreater t on t.pkftreater = p.fkfproject
              where d.fkfproforma = any(@ids)
              order by d.pkfproformadetail", new { ids = proformas.Select(p => p.pkfProforma).ToArray() }).ToList();
        // Each proforma gets a list, which is empty when none of the lines point at it.
        foreach (var proforma in proformas)
            proforma.ProformaDetail = lines.Where(l => l.FkfProforma == proforma.pkfProforma).ToList();
        return proformas;
    }
}
