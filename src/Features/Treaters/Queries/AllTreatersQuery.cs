/*
 * MediatR query for all treaters of one accounting year. The caller sets the year through
 * SetAccYearId, and the handler reads it back and passes it to IGenTreaterService.GetAll. The
 * returned list becomes the Data of a new Response.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Services.GenTreaters;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.Treaters.Queries
{
    public class AllTreatersQuery : IRequest<Response<List<CustomerQueryModel>>>
    {
        /// <summary>
        /// The year is kept in a private field behind get/set methods rather than a property, so it
        /// is set only in code through SetAccYearId.
        /// </summary>
        private int accYearId;

        public int GetAccYearId()
        {
            return accYearId;
        }

        public void SetAccYearId(int value)
        {
            accYearId = value;
        }

    }

    public class AllTreatersQueryHandler : BaseRequestHandler<AllTreatersQuery, Response<List<CustomerQueryModel>>>
    {
        private readonly ISadraUnitOfWork _unitOfWork;
       
        private readonly IGenTreaterService iTreaterService;
        public AllTreatersQueryHandler(IMapper mapper,ISadraUnitOfWork unitOfWork, IGenTreaterService treaterService) : base(mapper)
        {
            _unitOfWork = unitOfWork;
            iTreaterService = treaterService;
        }

        /// <summary>
        /// Runs synchronously despite the async signature. GetAll's list is placed in Data, and
        /// nothing else on the Response is set here. If SetAccYearId was never called, the year
        /// passed on is 0.
        /// </summary>
        protected override async Task<Response<List<CustomerQueryModel>>> HandleRequestAsync(AllTreatersQuery input, CancellationToken cancellationToken)
        {
            var result=new Response<List<CustomerQueryModel>>();
            var details =  iTreaterService.GetAll(input.GetAccYearId());
            result.Data = details;
            return result;      
        }
    }

}
