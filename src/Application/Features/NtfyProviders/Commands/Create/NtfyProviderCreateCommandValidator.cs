/*
 * Validates a NtfyProviderAddModel for creation, failing it when Title is null or empty.
 */
using CrmWebApi.Application.Features.NtfyProviders.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyProviders.Commands.Create;

public class NtfyProviderCreateCommandValidator : AbstractValidator<NtfyProviderAddModel>
{
    public NtfyProviderCreateCommandValidator()
    {
        // The error message is formatted once, when this validator is constructed, using the
        // Validations.Required resource.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
