/*
 * Try-pattern lookups of a SadraAccessRule, either by controller and action or by endpoint display
 * name.
 */
using CrmWebApi.Application.Common.Dtos.Users;

namespace CrmWebApi.Application.Common.Interfaces.Users;

public interface ISadraAccessRuleStore
{
    bool TryGetRule(string controller, string action, out SadraAccessRule rule);

    bool TryGetRuleByEndpoint(string endpointDisplayName, out SadraAccessRule rule);
}
