/*
 * Wraps the data for creating a key type in one record.
 */
using CrmWebApi.Application.Common.Dtos.GenKeyTypes;

namespace CrmWebApi.Application.Features.GenKeyTypes.Commands.Create;

public record GenKeyTypeCreateCommand(GenKeyTypeCreateDto GenKeyTypeCreateDto);
