/*
 * Returns every task form type, unfiltered, as a list of DTOs. The handler loads all rows with
 * ToList and then maps the whole list with AutoMapper. There is no try/catch, so an error in the
 * query or the mapping reaches the caller instead of becoming a failed response.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.TaskFormTypes;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.TaskFormTypes.Queries
{
    public class TaskFormTypeGetAllQuery : IRequest<Response<List<TaskFormTypeDto>>>
    {
    }
    public class TaskFormTypeGetAllQueryHandler : BaseRequestHandler<TaskFormTypeGetAllQuery, Response<List<TaskFormTypeDto>>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        public TaskFormTypeGetAllQueryHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<List<TaskFormTypeDto>>> HandleRequestAsync(TaskFormTypeGetAllQuery input, CancellationToken cancellationToken)
        {
            var result = new Response<List<TaskFormTypeDto>>();
            var taskFormTypeItems = _unitOfWork.TaskFormTypes.GetAll.ToList();
            result.Data = _mapper.Map<List<TaskFormTypeDto>>(taskFormTypeItems);
            return result;
        }
    }
}
