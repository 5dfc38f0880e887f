using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;
using CrmWebApi.Application.Common.Interfaces.Activity;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Persistence;

namespace CrmWebApi.Infrastructure.Services.Activity;

/// <summary>The work reports written on activities.</summary>
public class ActivityReportService(CrmDbContext context) : IActivityReportService
{
    /// <summary>Stores the report on its activity's status and answers the report's id.</summary>
    public Response<long> Save(ActivityReportFullDTO dto)
    {
        if (context.Set<ACTActivity>().Find((int)dto.fkfActivity) == null)
            return new Response<long>(string.Format(Messages.Errors.NotFoundObject, "فعالیت"));

        var report = new ACTActReport
        {
            FkfActivity = (int)dto.fkfActivity,
            FkfActStatusHistory = (int)dto.fkfActivityStatus,
            FkfType = dto.fkfType,
            FkfEmployee = dto.fkfEmployee,
            DateFrom = dto.DateFrom,
            DateTo = dto.DateTo,
            FromTime = dto.FromTime,
            ToTime = dto.ToTime,
            Memo = dto.Memo,
            WithCost = dto.WithCost,
            BeAgreed = dto.BeAgreed,
            Cost = dto.Cost,
            Code = dto.Code
        };
        context.Add(report);
        context.SaveChanges();
        return new Response<long>(report.PkfActReport);
    }

    public Response<bool> Delete(int id, int userID) => throw new NotSupportedException();

    public Response<bool> DeleteAttachment(int id, int userID) => throw new NotSupportedException();

    public Response<ActivityReportFullDTO> Select(int id) => throw new NotSupportedException();

    public Response<List<AttachmentDTO>> GetAttachment(int id) => throw new NotSupportedException();
}
