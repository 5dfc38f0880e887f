/*
 * Wraps a list of address strings; the list is null until assigned.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaAddressDto
    {
        public List<string> Addresses { get; set; }
    }
}
