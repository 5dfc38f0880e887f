/*
 * Carries the final amounts for the detail rows of one goods request. The editor's contact id sits
 * in a private field behind get and set methods rather than a property, so the caller fills it
 * with SetFkfContactEditor before sending.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CrmRequestGoodDetails.Commands;

public class SetAmountFinalCommand : IRequest<Response<bool>>
{
    public int FkfWorkflowInstance { get; set; }
    public int PkfCrmRequestGood { get; set; }
    public List<SetAmountFinalDto> Details { get; set; }
    private int fkfContactEditor;
    public int GetFkfContactEditor()
    {
        return this.fkfContactEditor;
    }
    public void SetFkfContactEditor(int value)
    {
        fkfContactEditor = value;
    }

}

/// <summary>
/// One detail row's final amounts, matched to a stored detail by PkfCrmRequestGoodDetail.
/// </summary>
public class SetAmountFinalDto
{
    public int PkfCrmRequestGoodDetail { get; set; }
    public decimal amountFinal1 { get; set; }
    public decimal amountFinal2 { get; set; }

}
