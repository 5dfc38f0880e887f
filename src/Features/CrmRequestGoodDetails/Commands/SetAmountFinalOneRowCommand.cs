/*
 * Carries the final amounts for a single goods request detail row. The amounts are nullable, so
 * either one may be left unset, and the editor id is set through SetFkfContactEditor.
 */
using CleanArchitecture.Application.Common.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace CrmWebApi.Application.Features.CrmRequestGoodDetails.Commands;

public class SetAmountFinalOneRowCommand : IRequest<Response<bool>>
{
    public int FkfWorkflowInstance { get; set; }
    public int PkfCrmRequestGoodDetail { get; set; }
    public decimal? amountFinal1 { get; set; }
    public decimal? amountFinal2 { get; set; }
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
