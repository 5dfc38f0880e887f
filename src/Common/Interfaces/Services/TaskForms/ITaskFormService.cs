using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Dtos.TaskForms;

namespace CrmWebApi.Application.Common.Interfaces.Services.TaskForms;
/// <summary>
/// GetById returns a TaskFormCreateDto while insert and update take TaskFormDto, so a loaded form
/// needs mapping before saving.
/// </summary>
public interface ITaskFormService
{
    ///<summary>
    /// گرفتن تنظیماتهای موجود در فرم خاص به همراه ستن های مربوط به آن فرم
    ///</summary>
    Task<Response<TaskFormCreateDto>> GetById(int id);

    /// <summary>
    /// اضافه کردن اطلاعات فرم جدید 
    /// در اینجا فرم های موجود در ستون های جدول به ازای هر فیلد ایجاد می شوند
    /// </summary>
    Task<Response<int>> InsertAsync(TaskFormDto model);
    ///<summary>
    /// ویرایش اطلاعات فرم
    ///</summary>
    Task<Response<int>> UpdateAsync(TaskFormDto model);
}
