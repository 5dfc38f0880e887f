/*
 * Immutable positional record with the input for updating a form grid, carrying both an Id and a
 * GridId.
 */
using CleanArchitecture.Application.Common.Mappings;
using CrmWebApi.Domain.Entities;

namespace CrmWebApi.Application.Common.Dtos.GenFormGrids;

public record GenFormGridUpdateDto(int Id,string GridName, int FormId, byte TypeId, string Style, int UserId,string SpName, string InputParams,int GridId);
