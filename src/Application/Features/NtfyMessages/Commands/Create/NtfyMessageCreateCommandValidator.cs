/*
 * Validates a NtfyMessageAddModel for creation by requiring Body, the model's only checked member.
 */
using CrmWebApi.Application.Features.NtfyMessages.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyMessages.Commands.Create;

public class NtfyMessageCreateCommandValidator : AbstractValidator<NtfyMessageAddModel>
{
    public NtfyMessageCreateCommandValidator()
    {
        // NotEmpty rejects a null or empty value, and the error names "Body" through the
        // Validations.Required format.
        RuleFor(x => x.Body).NotEmpty().WithMessage(String.Format(Validations.Required, "Body"));
    }
}
