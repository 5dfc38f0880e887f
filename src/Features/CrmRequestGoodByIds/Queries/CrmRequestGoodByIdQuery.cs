using MediatR;
using CleanArchitecture.Application.Common.Models;

namespace CrmWebApi.Application.Features.CrmRequestGoodByIds.Queries
{
    /// <summary>
    /// Retrieves a requested good by its unique identifier.
    /// </summary>
    public class CrmRequestGoodByIdQuery : IRequest<Response<CrmRequestGoodByIdQueryDto>>
    {
        /// <summary>
        /// Gets the unique identifier of the requested good to retrieve.
        /// </summary>
        public int PkfCrmRequestGood { get; set; }
    }
}
