/*
 * Carries the input for creating one daily price detail line: the goods, store and project it
 * prices, two fees with optional discounts, usance limits, an inventory validity window and
 * salable stock. It is a MediatR request answered with the new row's key, and IMapFrom ties it to
 * CRMDailyPriceDetail for mapping.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Helpers;
using MediatR;
using Resources;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

public class CreateCRMDailyPriceDetailCommandDto : IMapFrom<CRMDailyPriceDetail>, IRequest<Response<int>>
{
    /// <summary>
    /// Kept out of the public properties; the handler reads it through GetPkfUser and stores it as
    /// CreateUser.
    /// </summary>
    private int pkfUser;
    public int GetPkfUser()
    {
        return pkfUser;
    }

    public void SetPkfUser(int value)
    {
        pkfUser = value;
    }
    /// <summary>
    /// When null, the handler picks the price list to attach the line to.
    /// </summary>
    public int? FkfCRMDailyPrice { get; set; }


    public int FkfGood { get; set; }

    public int FkfStore { get; set; }
     
    public int FkfProject { get; set; }

    public int? Usance { get; set; }
    public int? UsanceWeight { get; set; }

    public string? validityDateInventoryStart { get; set; }
    public string? validityDateInventoryEnd { get; set; }


    public int SalableInventory { get; set; }

    public int Fee1 { get; set; }
    public int Fee2 { get; set; }
    public int? Discount1 { get; set; }
    public int? Discount2 { get; set; }

    public string? Description { get; set; }   




}
