/*
 * Registers AutoMapper maps in this profile for every exported, concrete, closed type in an
 * assembly that implements IMapFrom<>, by running that type's Mapping method against this profile.
 */
using System.Reflection;
using AutoMapper;

namespace CleanArchitecture.Application.Common.Mappings;

public class MappingProfile : Profile
{
    protected void ApplyMappingsFromAssembly(Assembly assembly)
    {
        var mapFrom = typeof(IMapFrom<>);
        var types = assembly.GetExportedTypes()
            .Where(t => !t.IsAbstract && !t.ContainsGenericParameters
                && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == mapFrom));

        foreach (var type in types)
        {
            // A positional record has no parameterless constructor; Mapping reads no state, so a blank instance serves.
            var instance = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            // A type's own public Mapping(Profile) wins, and it alone runs. Otherwise the
            // interface's default Mapping runs once for each IMapFrom<> the type implements, so a
            // type declaring two sources gets two maps.
            var own = type.GetMethod("Mapping", BindingFlags.Public | BindingFlags.Instance, new[] { typeof(Profile) });
            if (own is not null)
            {
                own.Invoke(instance, new object[] { this });
                continue;
            }
            foreach (var face in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == mapFrom))
                face.GetMethod("Mapping")!.Invoke(instance, new object[] { this });
        }
    }
}
