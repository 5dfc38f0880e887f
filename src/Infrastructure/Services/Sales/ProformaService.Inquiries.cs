/*
 * Creates, reads and deletes proformas for ProformaService. OnlyCreateProforma numbers the new
 * proforma after its year's largest serial, copies the model and its lines into entities and
 * commits through the unit of work. It then loads the store and contact for the caller. GetById
 * reads with Dapper on the context's connection, fetching the header first and its lines only if
 * the header exists. Delete removes the lines and the header with direct bulk deletes.
 */
using CrmWebApi.Application.Common.Dtos.Sales.Proformas;
using CrmWebApi.Domain.Entities;
using Dapper;
using Store = CrmWebApi.Domain.Entities.SalStore;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class ProformaService
{
    /// <summary>
    /// Stores a proforma with its lines as the model gives them (no workflow is started), under the next
    /// serial of its year; returns it with its store and contact.
    /// </summary>
    public async Task<(SalProforma, Store, CRMContact)> OnlyCreateProforma(ProformaConfigDto model)
    {
        // Casting to int? makes MaxAsync give null rather than throw for a year with no proformas,
        // so ?? 0 gives the first one serial 1. A year whose largest serial is 41 gives 42.
        var lastSerial = await context.Set<SalProforma>().Where(p => p.AccYear == model.accYear).MaxAsync(p => (int?)p.Serial);
        // Usance text that is not an integer, null included, is stored as 0, and a missing
        // rialRate is also stored as 0. The creation date is the proforma date. The lines go in as
        // children of the header rather than through an insert of their own.
        var proforma = new SalProforma
        {
            uidPerforma = Guid.NewGuid(),
            Serial = (lastSerial ?? 0) + 1,
            AccYear = model.accYear,
            FkfStatus = model.fkfStatus,
            FkfSeller = model.fkfSeller,
            FkfContact = model.fkfContact,
            FkfProject = model.fkfProject,
            FkfStore = model.fkfStore,
            FkfMarkaz = model.fkfMarkaz,
            FkfCurrency = model.fkfCurrency,
            FkfCRMDailyPrice = model.fkfCrmDailyPrice,
            FkfWorkflowInstance = model.GetFkfWorkflowInstance(),
            ProformaDate = model.proformaDate,
            PayoffDate = model.payoffDate,
            Usance = int.TryParse(model.usance, out var usance) ? usance : 0,
            weight = model.weight,
            Vat = (long)model.vat,
            RialRate = (decimal)(model.rialRate ?? 0),
            AddressNo = model.addressNo,
            Address = model.address,
            Garanti = model.garanti,
            Memo = model.memo,
            Banks = model.banks,
            GetCondition = model.getCondition,
            PayCondition = model.payCondition,
            IsLegal = model.isLegal,
            DeliveryMethodBaseInfo = model.deliveryMethodBaseInfo,
            HasCut = model.HasCut,
            CutFinanceCondition = model.CutFinanceCondition,
            ExitFinanceCondition = model.ExitFinanceCondition,
            FkfCreateUser = model.pkfContactAdmin,
            CreateDate = model.proformaDate,
            SalProformaDetails = model.proformaDetail.Select(d => new SalProformaDetail
            {
                FkfStore = d.FkfStore,
                FkfGoods = d.FkfGoods,
                Amount1 = (decimal)d.amount1,
                Amount2 = (decimal)d.amount2,
                Fee = d.fee,
                FeeAgreement = (decimal)d.feeAgreement,
                CalcBase = d.calcBase,
                DiscountP = (int)d.discountP,
                DiscountPercent = (decimal)d.discountPercent,
                Memo = d.memo
            }).ToList()
        };
        unitOfWork.SalProformas.Insert(proforma);
        // Store and contact are read after the commit, from the saved keys; either is null when no
        // row matches.
        await unitOfWork.Commit();
        var store = await context.Set<Store>().FirstOrDefaultAsync(s => s.PkfStore == proforma.FkfStore);
        var contact = await context.Set<CRMContact>().FirstOrDefaultAsync(c => c.PkfContact == proforma.FkfContact);
        return (proforma, store, contact);
    }

    /// <summary>
    /// One proforma with its contact's name and its lines; null when there is none.
    /// </summary>
    public async Task<ProformaGetDto> GetById(int id)
    {
        var connection = context.Database.GetDbConnection();
        // Quoted aliases keep their case, so pkfproforma comes back under two names. The contact
        // name joins name and family, and trim removes the space left when either is missing,
        // giving an empty string when there is no contact row.
        var proforma = await connection.QueryFirstOrDefaultAsync<ProformaGetDto>(
            @"select p.pkfproforma as ""PkfProforma"", p.pkfproforma as ""pkfProforma"", p.uidperforma, p.fkfcrmdailyprice, p.fkfcontact, p.fkfgoods, p.accyear,
                     p.serial::text as serial, p.vat::float8 as vat, p.memo, p.address, p.banks, p.fkfproject,
                     p.fkfstore, p.payoffdate, p.fkfcreateuser as userid, p.usance, p.islegal, p.weight,
                     p.deliverymethodbaseinfo, trim(concat(c.name, ' ', c.family)) as contactname
              from salproforma p
              left join crmcontact c on c.pkfcontact = p.fkfcontact
              where p.pkfproforma = @id", new { id });
        // An unknown key returns null before the lines are queried.
        if (proforma == null)
            return null;
        // Lines come in key order. Store and goods names are null where no row matches, and
        // fkfgoods is returned a second time as fkfgood.
        proforma.ProformaDetail = (await connection.QueryAsync<ProformaDetailGetDto>(
            @"select d.pkfproformadetail, d.fkfproforma, d.fkfstore, d.fkfgoods, d.fkfgoods as fkfgood,
                     d.amount1::float8 as amount1, d.amount2::float8 as amount2, d.fee, d.discountp,
                     d.memo, d.discountpercent::float8 as discountpercent, d.feeagreement::float8 as feeagreement,
                     d.calcbase, s.storename, g.goodcode, g.goodname
              from salproformadetail d
              left join salstore s on s.pkfstore = d.fkfstore
              left join salgoods g on g.pkfgood = d.fkfgoods
              where d.fkfproforma = @id
              order by d.pkfproformadetail", new { id })).ToList();
        return proforma;
    }

    /// <summary>
    /// Removes the proforma and its lines from the database.
    /// </summary>
    public void Delete(int id)
    {
        // Lines are deleted before the header they point to. ExecuteDelete sends each statement at
        // once, bypassing the change tracker and Commit, and an unknown id deletes nothing.
        context.Set<SalProformaDetail>().Where(d => d.FkfProforma == id).ExecuteDelete();
        context.Set<SalProforma>().Where(p => p.pkfProforma == id).ExecuteDelete();
    }
}
