/*
 * Contract that confirms a proforma and fetches serial locks, both keyed by an owned-product id.
 */
using CrmWebApi.Application.Common.Interfaces.MySadra;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Interfaces.MySylerio;

public interface IMySylerioService
{
    Task ConfirmProforma(int ProductOwnedId);
    Task<List<SerialLockDto>> GetSerialLock(int ProductOwnedId);
}
