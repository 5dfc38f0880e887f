using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.TaskFormRun;

namespace CrmWebApi.Application.Common.Interfaces.Services.TaskFormRuns;
/// <summary>
/// All three calls wrap their result in Response, and InsertAsync takes the same TaskFormRunDto
/// shape that GetAll lists.
/// </summary>
public interface ITaskFormRunService
{
    ///<summary>
    ///گرفتن اطلاعات تمامی فرم های انجام شده
    ///<summary>
    ///<param name="fkfTaskForm">این مقدار 0 باشد باید همه فرم های انجام شده و اگر عددی دیگری باشد باید مقدار فیلد چک فرم را نمایش دهد</param>
    Task<Response<List<TaskFormRunDto>>> GetAll(int fkfTaskForm);
    ///<summary>
    /// اضافه کردن اطلاعات فرم
    ///</summary>
    Task<Response<int>> InsertAsync(TaskFormRunDto model);

    ///<summary>
    ///حذف تسک فرم
    ///</summary>
    Task<Response<bool>> Delete(int pkfTaskFormRun);
}
