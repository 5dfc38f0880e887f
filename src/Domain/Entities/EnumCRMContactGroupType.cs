namespace CrmWebApi.Domain.Entities;

/// <summary>
/// Values of CRMContactGroups.FkfContactGroupType (keys of CRMContactGroupType) that the code names.
/// </summary>
public enum EnumCRMContactGroupType
{
    Personel = 1
}
