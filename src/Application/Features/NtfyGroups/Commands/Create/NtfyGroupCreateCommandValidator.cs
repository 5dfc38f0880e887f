/*
 * Validates a NtfyGroupAddModel before creation, with one rule that fails when Title is null or
 * empty.
 */
using CrmWebApi.Application.Features.NtfyGroups.Commands.Create;
using FluentValidation;
using Resources.Messages;

namespace Application.Features.NtfyGroups.Commands.Create;

public class NtfyGroupCreateCommandValidator : AbstractValidator<NtfyGroupAddModel>
{
    public NtfyGroupCreateCommandValidator()
    {
        // The field name fills the Validations.Required format to produce the error text.
        RuleFor(x => x.Title).NotEmpty().WithMessage(String.Format(Validations.Required, "Title"));
    }
}
