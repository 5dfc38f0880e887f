/*
 * Immutable positional record with the input for creating a form grid; only UserId may be null.
 */
using System.Text.Json.Serialization;
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormGrids;

public record GenFormGridCreateDto(int FormId, string GridName, byte TypeId, string Style, int? UserId,string SpName, string InputParams);
