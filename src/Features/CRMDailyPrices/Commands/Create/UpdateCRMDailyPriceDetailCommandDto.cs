/*
 * Update request holding every create-detail field plus the id of the existing detail row to
 * overwrite.
 */
using System.ComponentModel.DataAnnotations.Schema;
using CleanArchitecture.Application.Common.Models;
using MediatR;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create
{
    public class UpdateCRMDailyPriceDetailCommandDto : CreateCRMDailyPriceDetailCommandDto, IRequest<Response<int>>
    {
        public int PkfCRMDailyPriceDetail { get; set; }
    }
}
