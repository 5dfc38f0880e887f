/*
 * Creates a task form type. The handler maps the command's Title and IsActive onto a new
 * CRMTaskFormType entity, inserts it through the unit of work, commits, and maps the entity back
 * to a DTO. An exception during mapping, insert or commit is caught and returned as a failed
 * response carrying only the exception text, with Data and ErrorList set to null.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.TaskFormTypes;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.TaskFormTypes.Commands.Create
{
    public class TaskFormTypeCreateCommand : IRequest<Response<TaskFormTypeDto>>, IMapFrom<CRMTaskFormType>
    {
        public string Title { get; set; }
        public bool IsActive { get; set; }
    }
    public class TaskFormTypeCreateCommandHandler : BaseRequestHandler<TaskFormTypeCreateCommand, Response<TaskFormTypeDto>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        public TaskFormTypeCreateCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<TaskFormTypeDto>> HandleRequestAsync(TaskFormTypeCreateCommand input, CancellationToken cancellationToken)
        {
            var result = new Response<TaskFormTypeDto>();
            try
            {
                var entity = _mapper.Map<CRMTaskFormType>(input);
                _unitOfWork.TaskFormTypes.Insert(entity);
                await _unitOfWork.Commit();
                // The DTO is mapped only after Commit, so it is built from the entity as it stands
                // once the save has run.
                result.Data = _mapper.Map<TaskFormTypeDto>(entity);
                return result;

            }
            catch (Exception e)
            {
                result.Succeeded = false;
                result.Data = null;
                result.Messages = e.Message;
                result.ErrorList = null;
                return result;
            }
        }
    }
}
