/*
 * A static class in the application namespace that declares no members.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Application
{
    public static class ConfigureServices
    {
    }
}
