/*
 * Mapped shape of a GenDescription row in which every member, even Id and IsActive, is nullable,
 * so absent values read as null.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenDescriptions;
public class GenDescriptionDto : IMapFrom<GenDescription>
{

    public int? Id { get; set; }

    public string? Title { get; set; }

    public string? Description { get; set; }

    public bool? IsActive { get; set; }

    public int? TypeId { get; set; }
}
