/*
 * Insert takes base info and Update takes a fuller ActivityInfoDTO; both return a long id inside
 * Response. Select returns an ActivityInfoDTO without a wrapper.
 */
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.Activity;

namespace CrmWebApi.Application.Common.Interfaces.Services.Activity;

public interface IActivityBaseService
{
    Response<long> Insert(ActivityBaseInfoDTO model);
    ActivityInfoDTO Select(int id);
    Response<long> Update(ActivityInfoDTO model);
}
