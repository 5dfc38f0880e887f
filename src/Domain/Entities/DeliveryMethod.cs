/*
 * An enum of delivery methods with one member, valued 1.
 */
namespace CrmWebApi.Domain.Entities;

public enum DeliveryMethod
{
    InMemoryOfSupplier = 1
}
