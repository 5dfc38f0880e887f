/*
 * Deletes one user's saved field layout for one grid of a form. It first resolves the form by
 * name, system and form type, and then the grid by form key and grid name. Each step returns a
 * not-found message Response if nothing matches. It then loads every field row of that grid
 * belonging to the user and removes them all in one commit.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;
using Microsoft.EntityFrameworkCore;


namespace CrmWebApi.Application.Features.GenFormGridFields.Commands.Delete;

public record GenFormGridFieldDeleteV2Command(string formName, int fkfSystem, int fkfTypeForm, string gridName, int userId) : IRequest<Response<bool>>;

public class GenFormGridFieldDeleteV2CommandHandler(
    ISylerioUnitOfWork unitOfWork,
    AutoMapper.IMapper mapper)
    : CleanArchitecture.Application.Features.BaseRequestHandler<GenFormGridFieldDeleteV2Command, Response<bool>>(mapper)
{
    private readonly ISylerioUnitOfWork _unitOfWork = unitOfWork;

    protected override async Task<Response<bool>> HandleRequestAsync(GenFormGridFieldDeleteV2Command input, CancellationToken cancellationToken)
    {

        // SingleOrDefaultAsync throws if more than one form matches. If none match, a Response
        // built from the not-found message template is returned instead of true.
        var form = await _unitOfWork.GenForm.GetAll.Where(s => s.FormName == input.formName && s.FkfSystem == input.fkfSystem && s.FkftypeForm == input.fkfTypeForm)
            .AsNoTracking().SingleOrDefaultAsync(cancellationToken);
        if (form == null)
            return new Response<bool>(string.Format(Resources.Messages.Errors.NotFoundObject, "فرم"));

        // If several grids of the form share the name, the first one returned is used.
        var formGrid = await _unitOfWork.GenFormGrid.GetAll.Where(s => s.FkfForm == form.PkfForm && s.GridName == input.gridName)
            .AsNoTracking().FirstOrDefaultAsync(cancellationToken);
        if (formGrid == null)
            return new Response<bool>(string.Format(Resources.Messages.Errors.NotFoundObject, "جدول فرم"));

        // These rows are loaded with tracking because they are passed to Delete next.
        var gridFields = await _unitOfWork.GenFormGridField.GetAll
            .Where(s => s.GenFormGridId == formGrid.PkfFormGrid && s.UserId == input.userId)
            .ToListAsync(cancellationToken);

        foreach (var item in gridFields)
        {
            _unitOfWork.GenFormGridField.Delete(item);
        }
        // If the user has no rows for the grid, nothing is deleted and the handler still returns
        // true.
        await _unitOfWork.Commit(cancellationToken);

        return new Response<bool>(true);
    }
}
