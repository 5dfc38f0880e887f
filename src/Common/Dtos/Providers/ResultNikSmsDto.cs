/*
 * Status and Id are nullable, so a missing value stays null instead of 0.
 */
using System.Collections.Generic;

namespace CrmWebApi.Application.Common.Dtos.Providers
{
    public class ResultNikSmsDto
    {
        public int? Status { get; set; }
        public long? Id { get; set; }
        public string WarningMessages { get; set; }
        public List<long> NikIds { get; set; }
    }
}
