/*
 * Lists the filters defined for one form as GenFormFilterGetDto items. The query carries the form
 * key, and the handler filters the repository's rows by FkfForm. It then projects them with the
 * AutoMapper configuration and wraps the list in a Response.
 */
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenFormFilters;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace CrmWebApi.Application.Features.GenFormFilters.Queries;

/// <summary>
/// The form key is compared with each filter's FkfForm.
/// </summary>
public record GenFormFilterGetQuery(int fkfForm)
    : IRequest<Response<List<GenFormFilterGetDto>>>;


public class GenFormFilterGetQueryHandler(
    IGenFormFilterRepository genFormFilterRepository,
    AutoMapper.IMapper mapper)
    : CleanArchitecture.Application.Features.BaseRequestHandler<GenFormFilterGetQuery, Response<List<GenFormFilterGetDto>>>(mapper)
{
    private readonly IGenFormFilterRepository _genFormFilterRepository = genFormFilterRepository;
    protected override async Task<Response<List<GenFormFilterGetDto>>> HandleRequestAsync(
            GenFormFilterGetQuery input, CancellationToken cancellationToken)
    {
        // No tracking is used because the rows are only read and projected, never changed.
        var query = _genFormFilterRepository.GetAll.AsNoTracking()
            .Where(s => s.FkfForm == input.fkfForm);

        // If no filter belongs to the form, the Response holds an empty list.
        return new Response<List<GenFormFilterGetDto>>(await query.ProjectToListAsync<GenFormFilterGetDto>(_mapper.ConfigurationProvider));
    }
}
