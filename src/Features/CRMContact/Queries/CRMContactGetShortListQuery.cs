/*
 * Declares a MediatR request that carries one search string and expects a response wrapping a list
 * of contact DTOs with their property values.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMContact;
using MediatR;
using Microsoft.EntityFrameworkCore;
using static Dapper.SqlMapper;
using CrmWebApi.Application.Common;
using System.Collections.Generic;
using Sadra.DynamicGrid;

namespace CrmWebApi.Application.Features.CRMContact.Queries;
public record CRMContactGetShortListQuery(string searchStr) : IRequest<Response<List<CRMContactWithPropertyValueGetDto>>>
{
}
