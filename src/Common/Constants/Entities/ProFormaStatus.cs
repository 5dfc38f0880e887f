/*
 * Proforma status codes; a created proforma is stored as 1.
 */
namespace CrmWebApi.Application.Common.Constants.Entities;

public enum ProFormaStatus
{
    CreateProForma = 1
}
