/*
 * Carries a type form's key, its name text and its FkfSystem id for an update.
 */
namespace CrmWebApi.Application.Common.Dtos.GenTypeForms;


public record GenTypeFormUpdateDto(int PkfTypeForm, string TypeForm, int FkfSystem);
