/*
 * Request inquiries: create, update, cancel, turn into a proforma, and read back by proforma or as
 * a list for a year. Writes are stamped before sending. Create gets the year, the employee and the
 * creating user; update gets the editing user and the employee; proforma creation gets the
 * caller's contact and employee ids.
 */
using CrmWebApi.Application.Features.CrmRequestInquiries.Commands;
using CrmWebApi.Application.Features.CrmRequestInquiries.Queries;
using Microsoft.AspNetCore.Mvc;

namespace CrmWebApi.WebApi.Controllers;

public class CrmRequestInquiriesController : ApiControllerBase
{
    [HttpPost]
    public async Task<Response<int>> CreateCrmRequestInquiry([FromBody] CreateCrmRequestInquiryCommand command)
    {
        command.SetAccYear(AccYear);
        command.SetfkfEmployee(EmployeeId);
        command.SetFkfCreateUser(UserId);
        return await Mediator.Send(command);
    }

    [HttpPut]
    public async Task<Response<int>> UpdateCrmRequestInquiry([FromBody] UpdateCrmRequestInquiryCommand command)
    {
        command.SetFkfEditUser(UserId);
        command.SetFkfEmployee(EmployeeId);
        return await Mediator.Send(command);
    }

    /// <summary>
    /// Like the goods cancel, this returns a bare int instead of a Response and adds no caller ids.
    /// </summary>
    [HttpPut]
    public async Task<int> CancelCrmRequestInquiry([FromBody] CancelCrmRequestInquiryCommand command)
        => await Mediator.Send(command);

    [HttpPost]
    public async Task<Response<int>> CreateProformaFromRequestInquiry([FromBody] CreateProformaFromRequestInquiryCommand command)
    {
        command.SetpkfContact(ContactId);
        command.SetpkfEmployee(EmployeeId);
        return await Mediator.Send(command);
    }

    [HttpGet]
    public async Task<Response<CrmRequestInquiryDto>> GetCrmRequestInquiryByProformaId([FromQuery] GetCrmRequestInquiryByProformaIdQuery query)
        => await Mediator.Send(query);

    [HttpGet]
    public async Task<Response<List<CrmRequestInquiryListDto>>> GetCrmRequestInquiryList([FromQuery] GetCrmRequestInquiryListQuery query)
    {
        // The year from the AccYear header goes into the list query, and it is 0 without the
        // header.
        query.SetAccYear(AccYear);
        return await Mediator.Send(query);
    }
}
