/*
 * Deletes a task form type by its primary key and reports the outcome as a boolean. The handler
 * looks up the first entity whose PkfTaskFormType equals the id. If it finds one, it deletes the
 * entity, commits and returns Data true. If no entity matches, it returns Succeeded false, Data
 * false, an empty message and an empty error list. An exception gives Succeeded false with the
 * exception message and a null error list instead.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.TaskFormTypes.Commands.Delete
{
    public record TaskFormTypeDeleteCommand(int id) : IRequest<Response<bool>>;
    public class TaskFormTypeDeleteCommandHandler : BaseRequestHandler<TaskFormTypeDeleteCommand, Response<bool>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        public TaskFormTypeDeleteCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<bool>> HandleRequestAsync(TaskFormTypeDeleteCommand input, CancellationToken cancellationToken)
        {
            var result = new Response<bool>();
            try
            {
                // FirstOrDefault returns null instead of throwing when no entity has this id,
                // which sends control to the not-found branch below.
                var taskFormType = _unitOfWork.TaskFormTypes.GetAll.FirstOrDefault(x => x.PkfTaskFormType == input.id);

                if (taskFormType != null)
                {
                    _unitOfWork.TaskFormTypes.Delete(taskFormType);
                    await _unitOfWork.Commit();
                    result.Data = true;
                    return result;
                }

                result.Succeeded = false;
                result.Data = false;
                result.Messages = "";
                result.ErrorList = new List<string>();
                return result;
            }
            catch (Exception e)
            {
                result.Succeeded = false;
                result.Data = false;
                result.Messages = e.Message;
                result.ErrorList = null;
                return result;
            }
        }
    }
}
