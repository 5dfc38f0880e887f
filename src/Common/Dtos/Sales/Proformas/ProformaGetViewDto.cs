/*
 * View counterpart of ProformaGetDto over view detail rows. Its pkfProforma is likewise
 * independent of the inherited PkfProforma.
 */
using System;

namespace CrmWebApi.Application.Common.Dtos.Sales.Proformas
{
    public class ProformaGetViewDto : ProformaViewDto<ProformaDetailGetViewDto>
    {
        public int pkfProforma { get; set; }
        public Guid? uidPerforma { get; set; }
        public string contactName { get; set; }
    }
}
