/*
 * Contract for activity reports. It saves a full report and returns its long id, loads or deletes
 * a report by id, and lists or deletes its attachments. Each result is wrapped in Response.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using MediatR;

namespace CrmWebApi.Application.Common.Interfaces.Activity
{
    public interface IActivityReportService
    {
        Response<long> Save(ActivityReportFullDTO dto);
        Response<bool> Delete(int id, int userID);
        Response<bool> DeleteAttachment(int id, int userID);
        Response<ActivityReportFullDTO> Select(int id);
        Response<List<AttachmentDTO>> GetAttachment(int id);
    }
}
