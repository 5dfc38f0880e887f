/*
 * Lists task forms as DTOs, optionally restricted to the active ones.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CrmWebApi.Application.Common.Dtos.TaskForms;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;

namespace CrmWebApi.Application.Features.TaskForms.Queries;
public class TaskFormQuery : IRequest<Response<List<TaskFormDto>>>
{
    public bool? OnlyIsActive { get; set; }
}

public class TaskFormQueryHandler : BaseRequestHandler<TaskFormQuery, Response<List<TaskFormDto>>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    public TaskFormQueryHandler(IMapper mapper, ISylerioUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }
    protected override async Task<Response<List<TaskFormDto>>> HandleRequestAsync(TaskFormQuery input, CancellationToken cancellationToken)
    {
        var result = new Response<List<TaskFormDto>>();


        var data =  _unitOfWork.TaskForms.GetAll;
        // A null OnlyIsActive counts as false, so only an explicit true filters. For false or
        // null, the predicate is true for every row and all rows pass.
        bool onlyIsActive = input.OnlyIsActive ?? false;
        // ProjectTo builds the DTO shape into the query itself, so the mapping runs as part of the
        // query, not on loaded entities, and ToListAsync executes it asynchronously.
        result.Data = await data.Where(x => onlyIsActive ? x.IsActive == true : true)
            .ProjectTo<TaskFormDto>(_mapper.ConfigurationProvider).ToListAsync();
        return result;
    }

}
