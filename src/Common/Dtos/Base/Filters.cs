/*
 * Filter DTO that declares no members.
 */
namespace CrmWebApi.Application.Common.Dtos.Base;

public class Filters
{
}
