/*
 * Updates one web form field config from an update DTO and returns the id of the form config it
 * belongs to. The handler loads the entity by PkfWebFormFieldConfig through the unit of work and
 * copies the DTO's values onto it. It then stamps the edit time, commits, and puts
 * FkfWebFormConfig into the Response. When no entity matches, it throws an ApplicationException
 * instead of returning an empty response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenWebFormConfigs;
using CrmWebApi.Application.Common.Dtos.GenWebFormFieldConfigs;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Resources;
using Resources.Messages;

namespace CrmWebApi.Application.Features.GenWebFormConfig.Commands.Update;

public record GenWebFormConfigUpdateCommand(GenWebFormFieldConfigUpdateDto genWebFormFieldConfigUpdateDto)
    : IRequest<Response<int>>;

public class GenWebFormConfigUpdateCommandHandler
    : BaseRequestHandler<GenWebFormConfigUpdateCommand, Response<int>>
{
    private readonly ISadraUnitOfWork _unitOfWork;

    public GenWebFormConfigUpdateCommandHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }

    protected override async Task<Response<int>> HandleRequestAsync(GenWebFormConfigUpdateCommand model,
        CancellationToken cancellationToken)
    {
        var result = new Response<int>();
        var entity = await _unitOfWork.GenWebFormFieldConfigs.FindByIdAsync(model.genWebFormFieldConfigUpdateDto.PkfWebFormFieldConfig);
        if (entity is not null)
        {
            entity.Caption = model.genWebFormFieldConfigUpdateDto.Caption;
            // The parent key is taken from the DTO, so an update can move the field to a different
            // form config; the id returned at the end is this new value.
            entity.FkfWebFormConfig = model.genWebFormFieldConfigUpdateDto.fkfWebFormConfig;
            entity.IsVisible = model.genWebFormFieldConfigUpdateDto.IsVisible;
            entity.IsMandatory = model.genWebFormFieldConfigUpdateDto.IsMandatory;
            entity.FieldName = model.genWebFormFieldConfigUpdateDto.FieldName;
            entity.DefaultValue = model.genWebFormFieldConfigUpdateDto.DefaultValue;
            entity.IsReadOnly = model.genWebFormFieldConfigUpdateDto.IsReadOnly;
            entity.IsSystem = model.genWebFormFieldConfigUpdateDto.IsSystem;
            entity.OrderBy = model.genWebFormFieldConfigUpdateDto.OrderBy;
            entity.EditedUser = model.genWebFormFieldConfigUpdateDto.EditedUser;
            // DateTime.Now is local server time, not UTC.
            entity.EditedDateTime = DateTime.Now;
            // Commit gets default rather than the handler's cancellationToken, so cancelling the
            // request does not stop the save once this point is reached.
            await _unitOfWork.Commit(default);
            result.Data = entity.FkfWebFormConfig;
            return result;
        }

        // Errors.IsNotDefined is a format string; its placeholder is filled with a fixed label
        // naming the missing record type.
        throw new ApplicationException(string.Format(Errors.IsNotDefined, "کانفیگ داینامیک"));
    }
}
