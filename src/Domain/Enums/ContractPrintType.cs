/*
 * Three contract print layouts, numbered 0, 1 and 2 by declaration order.
 */
namespace CrmWebApi.Domain.Enums;

public enum ContractPrintType
{
    InvoiceProforma,
    CarryingBill,
    InvoiceWithoutCommodity
}
