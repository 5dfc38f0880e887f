/*
 * Checks a category template update command by requiring a positive Id, and uses the shared
 * Required message text for the error.
 */
using FluentValidation;
using Resources;

namespace CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Update;

public class NtfyCategoryTemplateUpdateCommandValidator : AbstractValidator<NtfyCategoryTemplateUpdateCommand>
{
    public NtfyCategoryTemplateUpdateCommandValidator()
    {
        // WithMessage applies only to GreaterThan, so an Id of 0 also fails NotEmpty, and that
        // error keeps FluentValidation's default message.
        RuleFor(x => x.Id)
            .NotEmpty()
            .GreaterThan(0)
            .WithMessage(string.Format(Messages.Validations.Required, "Id"));
    }
}
