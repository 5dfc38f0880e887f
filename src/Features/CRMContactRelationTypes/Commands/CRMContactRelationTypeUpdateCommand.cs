namespace CrmWebApi.Application.Features.CRMContactRelationTypes.Commands;

/// <summary>
/// Changes the title and active flag of the relation type PkfCRMContactRelationType.
/// </summary>
public class CRMContactRelationTypeUpdateCommand : IRequest<Response<int>>
{
    public int PkfCRMContactRelationType { get; set; }
    public string? Title { get; set; }
    public bool IsActive { get; set; }
}
