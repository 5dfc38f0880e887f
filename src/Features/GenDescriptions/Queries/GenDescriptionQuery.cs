/*
 * Request for a list of GenDescriptionDto wrapped in a Response, with two nullable values that
 * stay null unless the caller sets them.
 */
using System.Collections.Generic;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.GenDescriptions;
using MediatR;

namespace CrmWebApi.Application.Features.GenDescriptions.Queries
{
    public class GenDescriptionQuery : IRequest<Response<List<GenDescriptionDto>>>
    {
        public bool? OnlyIsActive { get; set; }
        public int? TypeId { get; set; }
    }
}
