/*
 * Handles a request that carries an integer id. It asks the workflow-instance Dapper repository
 * for the matching DTO and wraps the repository's result in a response as is. No mapping,
 * validation or existence check happens in between.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Dtos.WorkflowInstance;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.RvnWorkflowInstance.Queries
{
    public record GetWorkflowInstanceByIdQuery(int id) : IRequest<Response<WorkflowInstanceDto>>
    {
    }
    public class GetWorkflowInstanceByIdQueryHandler : BaseRequestHandler<GetWorkflowInstanceByIdQuery, Response<WorkflowInstanceDto>>
    {
        private readonly IWorkflowInstanceDapperRepository _repository;
        /// <summary>
        /// The mapper only goes to the base class. The repository already returns the DTO type, so
        /// no mapping step is needed.
        /// </summary>
        public GetWorkflowInstanceByIdQueryHandler(IMapper mapper, IWorkflowInstanceDapperRepository repository) : base(mapper)
        {
            _repository = repository;
        }

        protected override async Task<Response<WorkflowInstanceDto>> HandleRequestAsync(GetWorkflowInstanceByIdQuery input, CancellationToken cancellationToken)
        {
            // The id is passed straight through. How a missing id is reported depends solely on
            // what the repository returns.
            var result = await _repository.GetWorkflowInstanceDtoById(input.id);

            return new Response<WorkflowInstanceDto>(result);
        }
    }
}
