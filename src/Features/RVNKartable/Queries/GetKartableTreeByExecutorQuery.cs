/*
 * Declares a MediatR request that takes no input and asks for a list of kartable tree nodes
 * wrapped in a response. With no fields, any two instances of this record compare equal.
 */
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.RvnKartable;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using MediatR;
using System.Collections.Generic;

namespace CrmWebApi.Application.Features.RvnKartable.Queries
{
    public record GetKartableTreeByExecutorQuery() : IRequest<Response<List<RvnGetKartableTreeNodeDto>>>
    {
    }
}
