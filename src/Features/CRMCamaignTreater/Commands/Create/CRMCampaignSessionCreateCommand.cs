/*
 * Defines the input for creating a campaign session: a MediatR request answered with a Response
 * wrapping an int, carrying the campaign and contact keys, company and contact details, an
 * importance degree, a user id and three child lists.
 */
using System.Collections.Generic;
using AutoMapper;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.CRMCampaignSession;
using CleanArchitecture.Application.Features;
using MediatR;
using CrmWebApi.Domain.Enums;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Dtos.CRMTreaterInformationForm.RelatedDTOs;
using CrmWebApi.Domain.Entities;
using Resources;
using FluentValidation;

namespace CrmWebApi.Application.Features.CRMCamaignTreater.Commands.Create;

public class CRMCampaignSessionCreateCommand : IRequest<Response<int>>
{
    /// <summary>
    /// FkfCampaign is a non-nullable int, so a caller that omits it sends 0, while the other
    /// numeric keys are nullable and stay null when absent.
    /// </summary>
    public int FkfCampaign { get; set; }
    public int? FkfContact { get; set; }
    public string? CreatedDateTimeFa { get; set; }
    public string? Position { get; set; }
    public string? CompanyName { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? WebSite { get; set; }
    public string? Address { get; set; }
    public string? RequestedService { get; set; }
    public int? ImportanceDegree { get; set; }
    public string? Description { get; set; }
    public int? CurrentUser { get; set; }

    /// <summary>
    /// The three lists start empty rather than null, so code reading them can enumerate them
    /// without a null check when the caller sends no items.
    /// </summary>
    public List<MobileSocialMediaDto> MobileSocialMedia { get; set; } = new List<MobileSocialMediaDto>();
    public List<AttachFileRequestCampaignDto> AttachFile { get; set; } = new List<AttachFileRequestCampaignDto>();
    public List<RelatedPersonDto> RelatedPerson { get; set; } = new List<RelatedPersonDto>();
}
