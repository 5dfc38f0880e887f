/*
 * Plain key-type carrier; unlike sibling read DTOs it implements no IMapFrom.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenKeyTypes;

public class GenKeyTypeGetAllDto
{
    public int PkfKeys { get; set; }
    public string? KeyType { get; set; }
}
