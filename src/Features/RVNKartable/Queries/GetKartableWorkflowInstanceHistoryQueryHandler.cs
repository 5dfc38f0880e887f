/*
 * Answers a workflow instance history request by passing the instance id to the Dapper repository
 * and wrapping the returned activity rows in a new history DTO. The unit of work is stored at
 * construction, and the mapper goes to the base handler.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Extensions;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using Newtonsoft.Json;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;

namespace CrmWebApi.Application.Features.RvnKartable.Queries
{
    public class GetKartableWorkflowInstanceHistoryQueryHandler : BaseRequestHandler<GetKartableWorkflowInstanceHistoryQuery, RVNGetKartableWorkflowInstanceHistoryDto>
    {
        private readonly IRVNKartableWorkflowInstanceHistoryDapperRepository _repository;
        private readonly ISadraUnitOfWork _sadraUnitOfWork;


        public GetKartableWorkflowInstanceHistoryQueryHandler(
            IMapper mapper,
            IRVNKartableWorkflowInstanceHistoryDapperRepository repository,
            ISadraUnitOfWork sadraUnitOfWork) : base(mapper)
        {
            _repository = repository;
            _sadraUnitOfWork = sadraUnitOfWork;
        }

        protected override async Task<RVNGetKartableWorkflowInstanceHistoryDto> HandleRequestAsync(GetKartableWorkflowInstanceHistoryQuery input, CancellationToken cancellationToken)
        {
            var result = new RVNGetKartableWorkflowInstanceHistoryDto();
            // Only ActivityHistories is set on the result; any other DTO members keep whatever
            // defaults the DTO gives them.
            result.ActivityHistories = await _repository.GetRVNKartableWorkflowInstanceHistoryDapperRepository(input.workflowInstanceId);
            return result;
        }
    }
}
