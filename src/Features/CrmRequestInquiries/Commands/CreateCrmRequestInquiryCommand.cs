using System.Collections.Generic;
using CleanArchitecture.Application.Common.Interfaces;
using CleanArchitecture.Application.Common.Models;
using CrmWebApi.Application.Common.Interfaces;
using CrmWebApi.Domain.Entities;
using MediatR;

namespace CrmWebApi.Application.Features.CrmRequestInquiries.Commands;

/// <summary>
/// DTO جزئیات آیتم استعلام (بر اساس ساختار View جزئیات)
/// </summary>
public record CreateCrmRequestInquiryDetailDto(
    int FkfGoods,
    decimal Amount1,
    decimal Amount2,
    double RequestedFee,
    double BuyFee,
    double FinalFee,
    int CalcBase,
    int CalcBaseSupplier,
    string? Memo
);
/// <summary>
/// MediatR request answered with Response&lt;int&gt;. The positional parameters are what the caller
/// supplies. Details can be null as well as empty.
/// </summary>
public record CreateCrmRequestInquiryCommand(
    // فیلدهای اصلی
    int? FkfContact,
    int? FkfProject,
    string? PayoffDate, // تاریخ واریزی (قالب شمسی)
    string? PayoffDateSupplier, // تاریخ دریافت از مشتری
    bool IsLegal, // حقوقی؟
    bool IsLegalSupplier, // حقوقی مشتری؟
    string? Memo, // شرح خواست مشتری
    string? MemoSupplier, // شرح تحقق
    string? Address,
    int Usance, // زمان اقصا مشتری
    int UsanceSupplier, // زمان اقصا تأمین‌کننده
    int? DeliveryMethodBaseInfo, // پایه زمان ارائه قیمت
    bool Weight, // مشتری درخواست وزن دارد؟
    int workflowDefinitionId,
    bool WeightSupplier, // تأمین‌کننده درخواست وزن دارد؟
    int FkfTreaterSupplier, // فروشنده/تأمین‌کننده
    string? CrmRequestInquiryDate, // تاریخ ثبت(قالب شمسی)
    int FkfStore, // انبار

    // لیست جزئیات
    List<CreateCrmRequestInquiryDetailDto>? Details
) : IRequest<Response<int>>
{
    /// <summary>
    /// These values are kept in private fields behind get/set methods instead of properties, so
    /// JSON binding neither reads nor fills them. Being record fields, they still count in equality
    /// and are copied by a with expression.
    /// </summary>
    private int? fkfWorkflowInstance = null;
    /// <summary>
    /// Stays 0 until SetAccYear is called. The same holds for the two fields below.
    /// </summary>
    private int accYear = 0;
    private int fkfEmployee = 0;
    private int fkfCreateUser = 0;
    
    public int? GetFkfWorkflowInstance() => fkfWorkflowInstance;
    public void SetFkfWorkflowInstance(int? value) => fkfWorkflowInstance = value;

    public int GetAccYear() => accYear;
    public void SetAccYear(int value) => accYear = value;

    public int GetfkfEmployee() => fkfEmployee;
    public void SetfkfEmployee(int value) => fkfEmployee = value;

    public int GetFkfCreateUser() => fkfCreateUser;
    public void SetFkfCreateUser(int value) => fkfCreateUser = value;
}
