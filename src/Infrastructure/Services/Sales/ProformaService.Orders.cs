/*
 * Turns a stored proforma into a sale order carrying the proforma's header and lines. The order is
 * numbered after the largest order serial of the proforma's year and committed through the shared
 * unit of work. The order date comes from an IDateTimeProvider resolved from the service provider
 * at call time.
 */
using CrmWebApi.Domain.Entities;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Infrastructure.Services.Sales;

public partial class ProformaService
{
    /// <summary>
    /// A sale order made from the proforma: its header (customer from the proforma's contact) and its lines;
    /// returns the order's key. A proforma is ordered once.
    /// </summary>
    public async Task<int> SaveToOrder(int id, int employeeId)
    {
        // Include loads the lines in the same query, so the count check and the copy below both
        // see them.
        var proforma = await context.Set<SalProforma>().Include(p => p.SalProformaDetails).FirstOrDefaultAsync(p => p.pkfProforma == id)
            ?? throw new ApplicationException(string.Format(Messages.Errors.IsNotDefined, "پیش فاکتور"));
        if (proforma.SalProformaDetails.Count == 0)
            throw new ApplicationException(string.Format(Messages.Errors.AtLeastMustHaveOneDetail, "پیش فاکتور"));
        // A proforma already named by an order's FkfProforma is refused. The new order below sets
        // that key, so a second call fails here.
        if (await context.Set<SalSaleOrder>().AnyAsync(o => o.FkfProforma == id))
            throw new ApplicationException(string.Format(Messages.Errors.XAlreadyRegistered, "سفارش این پیش فاکتور"));

        var contact = await context.Set<CRMContact>().FirstOrDefaultAsync(c => c.PkfContact == proforma.FkfContact);
        var serial = await context.Set<SalSaleOrder>().Where(o => o.AccYear == proforma.AccYear).MaxAsync(o => (int?)o.Serial) ?? 0;
        // A null AddressNo becomes 0. The treater comes from the proforma's contact and is null if
        // no contact row is found. Line amounts are converted from decimal to double.
        var order = new SalSaleOrder
        {
            AccYear = proforma.AccYear,
            Serial = serial + 1,
            OrderDate = await services.GetRequiredService<IDateTimeProvider>().GetCurrentDatePersianAsync(),
            Usance = proforma.Usance,
            PayoffDate = proforma.PayoffDate,
            Weight = proforma.weight,
            Address = proforma.Address,
            AddressNo = proforma.AddressNo ?? 0,
            FkfSeller = proforma.FkfSeller,
            FkfProject = proforma.FkfProject,
            FkfStore = proforma.FkfStore,
            FkfTreater = contact?.FkfTreater,
            FkfProforma = proforma.pkfProforma,
            Memo = proforma.Memo,
            FkfEmployee = employeeId,
            SalSaleOrderDetails = proforma.SalProformaDetails.Select(d => new SalSaleOrderDetail
            {
                FkfStore = d.FkfStore,
                FkfGood = d.FkfGoods,
                Amount1 = (double)d.Amount1,
                Amount2 = (double)d.Amount2,
                Fee = d.Fee,
                CommisinFee = d.CommisinFee,
                CalcBase = d.CalcBase,
                Memo = d.Memo,
            }).ToList(),
        };
        context.Add(order);
        await unitOfWork.Commit();
        return order.PkfSaleOrder;
    }
}
