/*
 * Validates a GenDescriptionAddModel before creation, with a single rule that fails when Title is
 * null or empty.
 */
using CrmWebApi.Application.Features.GenDescriptions.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.GenDescriptions.Commands.Create;

public class GenDescriptionCreateCommandValidator : AbstractValidator<GenDescriptionAddModel>
{
    public GenDescriptionCreateCommandValidator()
    {
        // The message is formatted once, when the validator is built, by passing "Title" to the
        // Validations.Required format.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
