using CrmWebApi.Application.Common.Dtos.Tashims;
using CrmWebApi.Application.Common.Dtos.Weights;
using Dapper;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class SaleService
{
    /// <summary>
    /// A contract with its customer's, store's, seller's and proforma's names and its lines; null when there is none.
    /// </summary>
    public SalContractDto GetContractById(int id)
    {
        var connection = context.Database.GetDbConnection();
        var contract = connection.QueryFirstOrDefault<SalContractDto>(
            @"select c.pkfcontract, c.uidcontract, c.accyear, c.serial, c.fkfcontracttype, c.fkfproforma, c.fkftreater,
                     t.treatercode, coalesce(t.fullname, t.name) as treatername, c.treateraddress, c.addressno,
                     c.fkfstore, s.storecode, s.storename, c.storeno, c.fkfseller, coalesce(sl.fullname, sl.name) as seller,
                     c.fkfporterage, c.fkfcurrency, c.fkfstatus, c.contractno, c.contractdate, c.payoffdate, c.weightdate,
                     c.usance, c.outputno, c.outputnodate, c.plaqueno, c.drivername, c.drivertell, c.drivernationalcode,
                     c.nocar, c.feecurrency, c.vat, c.getcondition, c.paycondition, c.hascut, c.cutfinancecondition,
                     c.exitfinancecondition, c.memo, c.fkfcreateuser, c.createdate, c.fkfedituser, c.editdate,
                     c.fkffinaluser, c.finaldate, p.proformadate, p.serial::text as proformaserial
              from salcontract c
              left join gentreater t on t.pkftreater = c.fkftreater
              left join gentreater sl on sl.pkftreater = c.fkfseller
              left join salstore s on s.pkfstore = c.fkfstore
              left join salproforma p on p.pkfproforma = c.fkfproforma
              where c.pkfcontract = @id", new { id });
        if (contract == null)
            return null;
        contract.contractDetail = connection.Query<SalContractDetailDto>(
            @"select d.pkfcontractdetail, d.fkfcontract, d.fkfgoods, g.goodcode, g.goodname, d.fkfporterage,
                     d.amount1, d.amount2, d.fee, d.feeagreement, d.fkfcalcbase as ""fkfCalBase"", d.discountp,
                     d.totalprice as ""totalPrice"", d.vattax, d.totalpricevattax, d.orderno, d.carcount, d.estimate, d.memo
              from salcontractdetail d
              left join salgoods g on g.pkfgood = d.fkfgoods
              where d.fkfcontract = @id
              order by d.pkfcontractdetail", new { id }).ToList();
        return contract;
    }

    /// <summary>
    /// The contract as an export of the allocation (casstpPortionAllExport): its total, what payments cover,
    /// what remains and the day its last covering payment is due; null when there is no such contract.
    /// </summary>
    public async Task<ContractWithTashimDto> getListPortionAllExport(int pkfContract)
        => await context.Database.GetDbConnection().QueryFirstOrDefaultAsync<ContractWithTashimDto>(
            @"select e.pkf as pkfcontract, e.fkftreater, e.serial::int as serial, e.treaterofficial as treatername,
                     e.mandehtashim::float8 as mandehtashim, e.totalpricetashim::float8 as totalpricetashim,
                     e.actiondate, e.payoffdate, e.fkftype, e.pkf, e.totalprice::float8 as totalprice
              from casstpPortionAllExport(fkfcontract => @pkfContract, allexport => true) e", new { pkfContract });

    /// <summary>
    /// The customer's payments as imports of the allocation (casstpPortionAllImport): all of them, or only those
    /// not yet wholly allocated.
    /// </summary>
    public async Task<List<PortionDataDto>> getListPortionAllImport(int FkfTreater, bool allImport)
        => (await context.Database.GetDbConnection().QueryAsync<PortionDataDto>(
            "select * from casstpPortionAllImport(fkftreater => @FkfTreater, allimport => @allImport)",
            new { FkfTreater, allImport })).ToList();
}
