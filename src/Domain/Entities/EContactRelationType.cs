namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Keys of CRMContactRelationType that the code names.
/// </summary>
public enum EContactRelationType
{
    Employee = 1
}
