/*
 * Carries an edit of a daily price list's version and validity window. Its handler checks the edit
 * against proformas, other lists' versions, the current time and other lists' periods before
 * saving. AutoMapper maps both ways between the request and the CRMDailyPrice entity through
 * Mapping, though the handler copies the fields onto the entity by hand. Every date and time check
 * compares "date time" strings as text, so they rely on all values sharing one zero-padded layout.
 * The edit user travels outside the public properties; if SetEditUser is never called, EditUser is
 * saved as null.
 */
using AutoMapper;
using CrmWebApi.Application.Common.Interfaces.General;
using CrmWebApi.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using MediatR;
using System.ComponentModel.DataAnnotations;
using CrmWebApi.Application.Common.Interfaces.Services.Sales;
using CrmWebApi.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using CleanArchitecture.Application.Common.Mappings;

namespace CrmWebApi.Application.Features.CRMDailyPrices.Commands.Create;

public class UpdateCRMDailyPriceCommandDto : IRequest<Response<int>>, IMapFrom<CRMDailyPrice>
{
    private int? editUser;
    public int PkfCRMDailyPrice { get; set; }
    public string Version { get; set; } = string.Empty;
    public string ValidityFromDate { get; set; } = string.Empty;
    public string? ValidityToDate { get; set; }
    public string ValidityFromTime { get; set; } = string.Empty;
    public string? ValidityToTime { get; set; }

    public int? GetEditUser()
    {
        return editUser;
    }

    public void SetEditUser(int? value)
    {
        editUser = value;
    }

    /// <summary>
    /// Each listed member has the same name on both sides, so these ForMember calls pair exactly
    /// what AutoMapper's name convention would pair anyway; members left out, such as the key,
    /// still follow that convention.
    /// </summary>
    public void Mapping(Profile profile)
    {
        profile.CreateMap<UpdateCRMDailyPriceCommandDto, CRMDailyPrice>()
            .ForMember(r => r.Version, opt => opt.MapFrom(src => src.Version))
            .ForMember(r => r.ValidityFromDate, opt => opt.MapFrom(src => src.ValidityFromDate))
            .ForMember(r => r.ValidityToDate, opt => opt.MapFrom(src => src.ValidityToDate))
            .ForMember(r => r.ValidityFromTime, opt => opt.MapFrom(src => src.ValidityFromTime))
            .ForMember(r => r.ValidityToTime, opt => opt.MapFrom(src => src.ValidityToTime));

        profile.CreateMap<CRMDailyPrice, UpdateCRMDailyPriceCommandDto>()
        .ForMember(r => r.Version, opt => opt.MapFrom(src => src.Version))
           .ForMember(r => r.ValidityFromDate, opt => opt.MapFrom(src => src.ValidityFromDate))
           .ForMember(r => r.ValidityToDate, opt => opt.MapFrom(src => src.ValidityToDate))
           .ForMember(r => r.ValidityFromTime, opt => opt.MapFrom(src => src.ValidityFromTime))
           .ForMember(r => r.ValidityToTime, opt => opt.MapFrom(src => src.ValidityToTime));

    }
}

/// <summary>
/// Rejects, in this order: a list used by any proforma, a version held by another list, an end
/// before the start, an end before now, a start before now, a start that falls inside or a period
/// that overlaps another list's period, and a list that does not exist. On success, Data holds the
/// updated list's key.
/// </summary>
public class UpdateCRMDailyPriceCommandHandler : BaseRequestHandler<
UpdateCRMDailyPriceCommandDto, Response<int>>
{
    private readonly ISylerioUnitOfWork _unitOfWork;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IProformaService proformaService;

    public UpdateCRMDailyPriceCommandHandler(
        ISylerioUnitOfWork unitOfWork,
        IMapper mapper,
        IDateTimeProvider dateTimeProvider,
        IProformaService proformaService) : base(mapper)
    {
        _unitOfWork = unitOfWork;
        _dateTimeProvider = dateTimeProvider;
        this.proformaService = proformaService;
    }

    protected override async Task<Response<int>> HandleRequestAsync(
        UpdateCRMDailyPriceCommandDto input,
        CancellationToken cancellationToken)
    {
        var response = new Response<int>();

        // Any proforma that refers to this list blocks the edit, and the error cites only the
        // first match's pkfProforma. The filter is passed as raw text, and a null result is
        // treated the same as an empty one.
        var getAllProformaByFkfDailyPrice = proformaService.SelectAll(" FkfCRMDailyPrice=" + input.PkfCRMDailyPrice.ToString());
        if(getAllProformaByFkfDailyPrice != null && getAllProformaByFkfDailyPrice.Count > 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.DailyPriceExistsInProforma, getAllProformaByFkfDailyPrice[0].pkfProforma) });

        // Versions must be unique across lists; the row being edited is excluded, so keeping its
        // own version passes.
        var mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.AsNoTracking().
            FirstOrDefaultAsync(r => r.PkfCRMDailyPrice != input.PkfCRMDailyPrice && 
                                        r.Version == input.Version);
        
        if (mdlExist != null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.XAlreadyRegistered, "نسخه") });

        // Now is read only after the proforma and version checks. The same value serves every
        // later comparison and the edit stamp.
        var currentDate = await _dateTimeProvider.GetCurrentDatePersianAsync();
        var currentTime = await _dateTimeProvider.GetCurrentTimeAsync("HH:mm");

        // Ties pass each of these checks: a start and end in the same minute, or a start or end
        // equal to now, is accepted.
        if (string.Compare(input.ValidityToDate + " " + input.ValidityToTime, input.ValidityFromDate + " " + input.ValidityFromTime) < 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان شروع") });

        if (string.Compare(input.ValidityToDate + " " + input.ValidityToTime, currentDate + " " + currentTime) < 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.XMustBeGreaterThanY, "تاریخ و زمان پایان", "تاریخ و زمان جاری") });

        if (string.Compare(input.ValidityFromDate + " " + input.ValidityFromTime, currentDate + " " + currentTime) < 0)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.XMustBeGreaterThanY, "تاریخ و زمان شروع", "تاریخ و زمان جاری") });

        // Another list conflicts when the new start falls within its period, counting both ends.
        // For example, if another list runs from 08:00 to 12:00 on the same date, a new start of
        // 12:00 is rejected and 12:01 passes. The error names that list's version.
        mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => x.PkfCRMDailyPrice != input.PkfCRMDailyPrice  && (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(input.ValidityFromDate + " " + input.ValidityFromTime) <= 0 && 
            (input.ValidityFromDate + " " + input.ValidityFromTime).CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0)
            .FirstOrDefaultAsync();
        if (mdlExist != null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.DateConflictError, "شروع", mdlExist.Version) });

        // The same inclusive test applies to the new end: another list must not start by the new
        // end and end at or after the new start, so one lying wholly inside the new period conflicts too.
        mdlExist = await _unitOfWork.CRMDailyPrices.GetAll.Where(x => x.PkfCRMDailyPrice != input.PkfCRMDailyPrice && (x.ValidityFromDate + " " + x.ValidityFromTime).CompareTo(input.ValidityToDate + " " + input.ValidityToTime) <= 0 &&
                  (input.ValidityFromDate + " " + input.ValidityFromTime).CompareTo(x.ValidityToDate + " " + x.ValidityToTime) <= 0)
                .FirstOrDefaultAsync();
        if (mdlExist != null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.DateConflictError, "پایان", mdlExist.Version) });

        var entity = await _unitOfWork.
            CRMDailyPrices.GetAll.AsNoTracking().FirstOrDefaultAsync(r => r.PkfCRMDailyPrice == input.PkfCRMDailyPrice);
        if (entity == null)
            return new Response<int>(0, new List<string> { string.Format(Resources.Messages.Errors.NotFoundObject, "لیست قیمت روزانه") });
        entity.Version = input.Version;
        entity.ValidityFromDate = input.ValidityFromDate;
        entity.ValidityToDate = input.ValidityToDate;
        entity.ValidityFromTime = input.ValidityFromTime;
        entity.ValidityToTime = input.ValidityToTime;
        entity.EditDate = currentDate;
        entity.EditTime = currentTime;
        entity.EditUser = input.GetEditUser();

        _unitOfWork.CRMDailyPrices.Update(entity);
        // Nothing here catches exceptions, so a failing query or Commit propagates to the caller
        // instead of becoming an error response.
        await _unitOfWork.Commit(cancellationToken, withDateTrace: false ,withEditUser: false);

        // Success returns the edited list's key in Data, whereas every earlier return puts 0 there
        // with a single message.
        response.Data = entity.PkfCRMDailyPrice;
        return response;
    }

}
