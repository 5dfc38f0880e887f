/*
 * Saves a user's grid field layout as one batch. Each DTO is matched against existing rows by grid
 * id, user and PkfFormGridField. A new entity is created and inserted when there is no match, and
 * the DTO is mapped onto the found row when there is one. All changes go through the shared unit
 * of work and are committed once, after which the handler returns true.
 */
using System.Collections.Generic;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenFormGridFields;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.GenFormGridFields.Commands.Create;

public class GenFormGridFieldCreateCommand : IRequest<Response<bool>>
{
    private GenFormGridFieldCreateCommand() { }
    public GenFormGridFieldCreateCommand(List<GenFormGridFieldCreateDto> genFormGridFieldCreateList, int? userId)
    {
        GenFormGridFieldCreateList = genFormGridFieldCreateList;
        UserId = userId;
    }
    /// <summary>
    /// Only the constructor can set this list; the handler walks through it in order.
    /// </summary>
    public List<GenFormGridFieldCreateDto> GenFormGridFieldCreateList { get; private set; }

    /// <summary>
    /// The user id is stored on inserted rows and limits both lookups, so a null id is used as is
    /// for matching and creation.
    /// </summary>
    public int? UserId { get; set; }
}

public class GenFormGridFieldCreateCommandHandler(
    ISylerioUnitOfWork unitOfWork,
    AutoMapper.IMapper mapper)
    : CleanArchitecture.Application.Features.BaseRequestHandler<GenFormGridFieldCreateCommand, Response<bool>>(mapper)
{
    private readonly ISylerioUnitOfWork _unitOfWork = unitOfWork;

    protected override async Task<Response<bool>> HandleRequestAsync(GenFormGridFieldCreateCommand input, CancellationToken cancellationToken)
    {
        foreach (var item in input.GenFormGridFieldCreateList)
        {
            // This check decides between insert and update, using grid, user and field key
            // together.
            var genFormGridField = await _unitOfWork.GenFormGridField.GetAll.
                FirstOrDefaultAsync(x => x.GenFormGridId == item.GenFormGridId && x.UserId == input.UserId && x.PkfFormGridField == item.PkfFormGridField);

            // An item is inserted when the user has no row of its grid with its PkfFormGridField (a new
            // field, or the user's first layout of the grid); otherwise that row is updated.
            if (genFormGridField == null)
            {
                genFormGridField = GenFormGridField.Create(
                    item.GenFormGridId, item.FormName, item.GridName, item.MergeColumn, item.RightToLeft, item.FieldName, item.Caption,
                    item.Type,
                    item.Format, item.IsVisible, item.Width, item.RowNumber, item.Style, item.IsMandatory, item.IsPkf, input.UserId, item.AggType, item.FkfSystem);
                _unitOfWork.GenFormGridField.Insert(genFormGridField);
            }
            else
            {
                // The row is loaded again with only the field key and user id. The row that gets
                // updated comes from this second lookup.
                genFormGridField = await _unitOfWork.GenFormGridField.GetAll.
                FirstOrDefaultAsync(x => x.PkfFormGridField == item.PkfFormGridField && x.UserId == input.UserId);
  

                // AutoMapper copies the DTO values onto the loaded entity instance, and that
                // entity is then marked for update.
                var mappedField = _mapper.Map(item, genFormGridField);
                _unitOfWork.GenFormGridField.Update(mappedField);
            }



        }
        // A single commit after the loop saves every insert and update together, so nothing is
        // persisted until all items have been handled.
        await _unitOfWork.Commit(cancellationToken);

        return new Response<bool>(true);
    }
}
