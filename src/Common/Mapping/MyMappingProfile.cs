/*
 * On construction, registers AutoMapper mappings by handing the executing assembly, the one that
 * contains this class, to the base profile's ApplyMappingsFromAssembly.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Mappings;
using System.Reflection;

namespace CrmWebApi.Application.Common.Mapping
{
    public class MyMappingProfile : MappingProfile
    {
        public MyMappingProfile()
        {
            ApplyMappingsFromAssembly(Assembly.GetExecutingAssembly());
        }
    }
}
