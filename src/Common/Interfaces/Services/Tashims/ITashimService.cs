/*
 * Deletes by a key and a type, reads a TreaterRemainDto for a treater, and saves selected import
 * and export PortionDataDto rows for an accounting year.
 */
using CrmWebApi.Application.Common.Dtos.GenTreaters;
using CrmWebApi.Application.Common.Dtos.Tashims;

namespace CrmWebApi.Application.Common.Interfaces.Services.Tashims;

public interface ITashimService
{
    void Delete(int pkf, int fkfType);
    /// <summary>
    /// The date is a string with a default value, not a DateTime.
    /// </summary>
    TreaterRemainDto GetTreaterRemainded(int pkfTreater, string date = "9999/99/99");
    void Save(List<PortionDataDto> selectedImportRows, List<PortionDataDto> selectedExportRows, int accyear);
}
