/*
 * Saves activity reports through the EF context. Save first checks that the activity exists, then
 * loads or creates the report, copies the DTO's fields onto it and commits with SaveChanges. It
 * returns the report's key. A missing object comes back as an error Response naming it, not as an
 * exception.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Interfaces.Activity;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Activity;

/// <summary>The work reports written on activities.</summary>
public class ActivityReportService(CrmDbContext context) : IActivityReportService
{
    /// <summary>
    /// Stores the report on its activity's status and answers the report's id: a new report when
    /// pkfActReport is 0, else the report that it names is changed.
    /// </summary>
    public Response<long> Save(ActivityReportFullDTO dto)
    {
        // The activity is checked first, so no report, new or changed, is saved against an
        // activity that does not exist.
        if (context.Set<ACTActivity>().Find((int)dto.fkfActivity) == null)
            return new Response<long>(string.Format(Messages.Errors.NotFoundObject, "فعالیت"));

        // A nonzero id that matches no report gives an error instead of creating a new report.
        var report = dto.pkfActReport == 0 ? new ACTActReport() : context.Set<ACTActReport>().Find((int)dto.pkfActReport);
        if (report == null)
            return new Response<long>(string.Format(Messages.Errors.NotFoundObject, "گزارش"));
        report.FkfActivity = (int)dto.fkfActivity;
        report.FkfActStatusHistory = (int)dto.fkfActivityStatus;
        report.FkfType = dto.fkfType;
        report.FkfEmployee = dto.fkfEmployee;
        report.DateFrom = dto.DateFrom;
        report.DateTo = dto.DateTo;
        report.FromTime = dto.FromTime;
        report.ToTime = dto.ToTime;
        report.Memo = dto.Memo;
        report.WithCost = dto.WithCost;
        report.BeAgreed = dto.BeAgreed;
        report.Cost = dto.Cost;
        report.Code = dto.Code;
        // A found report is already tracked, so its changes are saved without Add. Only a new
        // report, whose key is still 0, is added.
        if (report.PkfActReport == 0)
            context.Add(report);
        // SaveChanges writes the report, and for a new one the database-generated key is then on
        // the entity, which the response returns.
        context.SaveChanges();
        return new Response<long>(report.PkfActReport);
    }

    public Response<bool> Delete(int id, int userID) => throw new NotSupportedException();

    public Response<bool> DeleteAttachment(int id, int userID) => throw new NotSupportedException();

    public Response<ActivityReportFullDTO> Select(int id) => throw new NotSupportedException();

    public Response<List<AttachmentDTO>> GetAttachment(int id) => throw new NotSupportedException();
}
