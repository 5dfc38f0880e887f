/*
 * Pairs a proforma header of type ProformaConfigDto, despite the property name, with its
 * SalProformaPayDetailCreateDto payment details in one payload.
 */
using CrmWebApi.Application.Common.Dtos.SalProformaPayDetails;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaCreateWithPayDetailsDto
    {
        public ProformaConfigDto ProformaCreateDto { get; set; }
        public SalProformaPayDetailCreateDto ProformaPayDetails { get; set; }
    }
}
