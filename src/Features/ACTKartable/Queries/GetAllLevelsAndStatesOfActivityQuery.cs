/*
 * Query record carrying the key of the one activity whose levels and states are requested; the key
 * is marked required.
 */
using System.ComponentModel.DataAnnotations;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.ACTKartable;

namespace CrmWebApi.Application.Features.ACTKartable.Queries;

public record GetAllLevelsAndStatesOfActivityQuery(
    [Required]
    int pkfActivity):IRequest<Response<List<ActivityLevelStatusDto>>>;
