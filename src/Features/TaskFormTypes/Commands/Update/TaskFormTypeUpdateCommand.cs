/*
 * Updates a task form type by mapping the whole command onto a new CRMTaskFormType, passing it to
 * the unit of work's Update, committing, and returning the entity mapped to a DTO. No existing row
 * is loaded first, so Title and IsActive are overwritten with exactly what the caller sent.
 * Exceptions become a failed response carrying the exception message.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Dtos.TaskFormTypes;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;

namespace CrmWebApi.Application.Features.TaskFormTypes.Commands.Update
{
    public class TaskFormTypeUpdateCommand : IRequest<Response<TaskFormTypeDto>>, IMapFrom<CRMTaskFormType>
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// The command's Id has a different name from the entity key. This mapping routes Id into
        /// PkfTaskFormType; without it the entity would reach Update with its key left unset.
        /// </summary>
        public void Mapping(Profile profile)
            => profile.CreateMap<TaskFormTypeUpdateCommand, CRMTaskFormType>().ForMember(d => d.PkfTaskFormType, o => o.MapFrom(s => s.Id));
    }
    public class TaskFormTypeUpdateCommandHandler : BaseRequestHandler<TaskFormTypeUpdateCommand, Response<TaskFormTypeDto>>
    {
        private readonly ISylerioUnitOfWork _unitOfWork;
        public TaskFormTypeUpdateCommandHandler(ISylerioUnitOfWork unitOfWork, IMapper mapper) : base(mapper)
        {
            _unitOfWork = unitOfWork;
        }

        protected override async Task<Response<TaskFormTypeDto>> HandleRequestAsync(TaskFormTypeUpdateCommand input, CancellationToken cancellationToken)
        {
            var result = new Response<TaskFormTypeDto>();
            try
            {
                var entity = _mapper.Map<CRMTaskFormType>(input);
                _unitOfWork.TaskFormTypes.Update(entity);
                await _unitOfWork.Commit();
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
