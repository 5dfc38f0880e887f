namespace CrmWebApi.Application.Common.Dtos.CRMContact;

/// <summary>
/// Input of IProformaService.ChangeContactOfProformaAsync. No code reads or sets a member yet.
/// </summary>
public class CRMContactAssignToTreaterDto
{
}
