/*
 * Turns a sale order into goods requests, one per store among its lines, and links the order to
 * the first of them; every other ISaleOrderService member throws NotSupportedException. The method
 * refuses a missing order, one without live lines and one already linked. It numbers the requests
 * after the year's largest serial and commits twice: first to give the requests their keys, then
 * to store the link.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Sales;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;
using Sale_Entity.Enums;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// Sale orders on the database. Only the member a job calls is written; the others throw.
/// </summary>
public class SaleOrderService(CrmDbContext context, ISadraUnitOfWork unitOfWork, IDateTimeProvider dateTimeProvider) : ISaleOrderService
{
    /// <summary>
    /// One pending goods request for each store of the order's lines, each with that store's lines as ordered
    /// amounts; returns the first request's key. An order is turned into goods requests once.
    /// </summary>
    public async Task<int> SaveToRequestGoods(int pkfOrder, int pkfEmployee)
    {
        var order = await context.Set<SalSaleOrder>().Include(o => o.SalSaleOrderDetails).FirstOrDefaultAsync(o => o.PkfSaleOrder == pkfOrder)
            ?? throw new ApplicationException(string.Format(Messages.Errors.IsNotDefined, "سفارش"));
        // Lines whose IsDeleted is true are left out; any other flag value keeps the line.
        var lines = order.SalSaleOrderDetails.Where(d => d.IsDeleted != true).ToList();
        if (lines.Count == 0)
            throw new ApplicationException(string.Format(Messages.Errors.AtLeastMustHaveOneDetail, "سفارش"));
        // The link set at the end of this method is what makes a repeated call fail here.
        if (order.FkfCrmRequestGood != null)
            throw new ApplicationException(string.Format(Messages.Errors.XAlreadyRegistered, "درخواست کالای این سفارش"));

        // today fills RequestedDate and CreateDate, and now fills their M counterparts.
        var today = await dateTimeProvider.GetCurrentDatePersianAsync();
        var now = await dateTimeProvider.GetCurrentDateAsync();
        // ++serial numbers the requests consecutively: a largest serial of 17 and lines in three
        // stores give 18, 19 and 20. Groups come in the order each store first appears, so
        // requests[0] belongs to the first line's store.
        var serial = await context.Set<CrmRequestGood>().Where(r => r.AccYear == order.AccYear).MaxAsync(r => (int?)r.Serial) ?? 0;
        // A null project or treater on the order becomes 0, and the ordered amounts are converted
        // to decimal.
        var requests = lines.GroupBy(d => d.FkfStore).Select(store => new CrmRequestGood
        {
            AccYear = order.AccYear,
            Serial = ++serial,
            FkfStatus = (int)CrmRequestGoodStatus.Pending,
            FkfProject = order.FkfProject ?? 0,
            FkfStore = store.Key,
            FkfTreater = order.FkfTreater ?? 0,
            Description = order.Memo,
            RequestedDate = today,
            RequestedDateM = DateOnly.FromDateTime(now),
            FkfContactCreator = pkfEmployee,
            CreateDate = today,
            CreateDateM = now,
            CrmRequestGoodDetails = store.Select(d => new CrmRequestGoodDetail
            {
                FkfGoods = d.FkfGood,
                amountOrder1 = (decimal)d.Amount1,
                amountOrder2 = (decimal)d.Amount2,
                Memo = d.Memo,
            }).ToList(),
        }).ToList();
        context.AddRange(requests);
        await unitOfWork.Commit();
        // Only the first request's key is stored on the order and returned, even when there are
        // several stores.
        order.FkfCrmRequestGood = requests[0].PkfCrmRequestGood;
        await unitOfWork.Commit();
        return requests[0].PkfCrmRequestGood;
    }

    public Response<int> Insert(SaleOrderCreateDto model) => throw new NotSupportedException();
    public Response<int> Update(SaleOrderDto model) => throw new NotSupportedException();
    public SaleOrderDto GetById(int id) => throw new NotSupportedException();
    public void Delete(int id) => throw new NotSupportedException();
    public Task<List<SaleOrderDto>> GetAll() => throw new NotSupportedException();
    public Task<int> SaveToRequestGoodsGeheireGhatei(int pkfOrder, int pkfEmployee) => throw new NotSupportedException();
    public Task<bool> DeleteRequestGoodsAndOrder(int pkfRequestGoods, int pkfEmployee) => throw new NotSupportedException();
    public Task ValidateNoRelevantTracingForRequestGoods(int pkfRequestGoods) => throw new NotSupportedException();
}
