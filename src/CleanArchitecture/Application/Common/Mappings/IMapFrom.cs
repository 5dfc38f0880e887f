/*
 * An implementing type gets, by default, an AutoMapper map from T and its reverse.
 */
using AutoMapper;

namespace CleanArchitecture.Application.Common.Mappings;

public interface IMapFrom<T>
{
    void Mapping(Profile profile) => profile.CreateMap(typeof(T), GetType()).ReverseMap();
}
