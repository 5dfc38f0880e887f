/*
 * Returns the active PayTblBaseInfo entries of one type as PublicReturnDto items. It filters by
 * the requested type id and the active flag before projecting with the mapper's configuration.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using CleanArchitecture.Application.Common.Mappings;
using CleanArchitecture.Application.Common.Models;
using CleanArchitecture.Application.Features;
using CrmWebApi.Application.Common.Dtos.Base;
using CrmWebApi.Application.Common.Interfaces;
using MediatR;

namespace CrmWebApi.Application.Features.PayTblBaseInfos.Queries;

/// <summary>
/// typeId selects which group of base-info rows is returned, by matching FkType.
/// </summary>
public record PayTblBaseInfoGetQuery(int typeId) : IRequest<Response<List<PublicReturnDto>>>;

public class PayTblBaseInfoGetQueryHandler : BaseRequestHandler<PayTblBaseInfoGetQuery, Response<List<PublicReturnDto>>>
{
    private readonly ISadraUnitOfWork _unitOfWork;


    public PayTblBaseInfoGetQueryHandler(IMapper mapper, ISadraUnitOfWork unitOfWork) : base(mapper)
    {
        _unitOfWork = unitOfWork;
    }


    protected override async Task<Response<List<PublicReturnDto>>> HandleRequestAsync(PayTblBaseInfoGetQuery input, CancellationToken cancellationToken)
    {
        // For example, typeId 3 keeps only rows with FkType 3 and IsActive true; a typeId with no
        // matching rows yields an empty list, not an error.
        var result = await _unitOfWork.PayTblBaseInfo.GetAll.Where(s=>s.FkType== input.typeId && s.IsActive==true).ProjectToListAsync<PublicReturnDto>(_mapper.ConfigurationProvider);
        return new Response<List<PublicReturnDto>>(result);
    }
}
