/*
 * Settings class with no members, so binding reads nothing into it.
 */
namespace CleanArchitecture.Application.Common.Models;

public class ApiSettings
{
}
