/*
 * Immutable positional record holding TypeForm text and an FkfSystem number.
 */
namespace CrmWebApi.Application.Common.Dtos.GenTypeForms
{
    public record GenTypeFormCreateDto
    (
        string TypeForm,
        int FkfSystem
    );
}
