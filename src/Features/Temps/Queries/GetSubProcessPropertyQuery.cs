/*
 * Builds three sub-process property DTOs from the request's start id and returns them serialized
 * as a camel-case JSON string. The result is a raw string, not a Response wrapper.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CrmWebApi.Application.Features.Temps.Queries
{
    public record GetSubProcessPropertyByStartIdQuery(int StartId) : IRequest<string>;

   
    public class GetSubProcessPropertyByStartIdQueryHandler : IRequestHandler<GetSubProcessPropertyByStartIdQuery, string>
    {
        private readonly ISylerioUnitOfWork _context;
        private readonly IMapper _mapper;
        public GetSubProcessPropertyByStartIdQueryHandler(ISylerioUnitOfWork context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }

        public async Task<string> Handle(GetSubProcessPropertyByStartIdQuery request, CancellationToken cancellationToken)
        {
            List<Common.Dtos.Temps.SubProcessPropertyDto> props = new List<Common.Dtos.Temps.SubProcessPropertyDto>();
             
                for (int i = 0; i < 3; i++)
                { 
                    // Ids run consecutively from StartId. For StartId 10 the entries get 10, 11
                    // and 12, each with the fixed text followed by its index 0, 1 or 2, and true
                    // as the third argument.
                    Common.Dtos.Temps.SubProcessPropertyDto prop = new Common.Dtos.Temps.SubProcessPropertyDto(request.StartId+i, "فرد "+i , true);
                    props.Add(prop);
                }

            // The camel-case contract resolver lowercases the first letter of each property name
            // in the output, so a property named Id is written as id.
            return JsonConvert.SerializeObject(props,
                 new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() }
                 );
        }
    }

}
